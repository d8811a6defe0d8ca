/*
 * View models receive the AppModule they display through SetModule.
 */
namespace BelroVio.ViewModels.Base
{
    using Sdk.Models.App;

    public interface IThemedViewModel
    {
        void SetModule(AppModule appModule);
    }
}
