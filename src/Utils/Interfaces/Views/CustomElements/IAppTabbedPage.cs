/*
 * Interface with a read-only string Id and an IPageContainer TabContainer.
 */
namespace BelroVio.Utils.Interfaces.Views.CustomElements
{
    using Navigation.Inner;

    public interface IAppTabbedPage
    {
        string Id { get; }

        IPageContainer TabContainer { get; }
    }
}
