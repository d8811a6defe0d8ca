namespace BelroVio.Utils.Interfaces.Navigation.Inner
{
    /// <summary>
    /// Holds the pages that a tabbed page shows.
    /// </summary>
    public interface IPageContainer
    {
    }
}
