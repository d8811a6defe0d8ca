/*
 * Loads the About content of the selected store in one API call and exposes it for binding.
 * InitializeAsync applies the response theme, then sets Description and the About item, each
 * raising a change notification through SetProperty. There is no busy flag or catch here, so a
 * failed call leaves InitializeAsync as an exception and keeps the previous values.
 */
using System.Threading.Tasks;
using BelroVio.Sdk.Models.Modules.Abouts;
using BelroVio.ViewModels.Base;

namespace BelroVio.ViewModels.Modules.Abouts
{
    public class AboutViewModel : ViewModelBase, IThemedViewModel
    {
        private string _description;
        private About _about;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public About About
        {
            get => _about;
            set => SetProperty(ref _about, value);
        }
        
        public override async Task InitializeAsync()
        {
            var response = await BelroVio.Sdk.ApiClient.Modules.Abouts.GetAboutsAsync(Variables.SelectedStore);
            SetTheme(response.Theme);
            Description = response.Description;
            About = response.Item;
        }

    }
}
