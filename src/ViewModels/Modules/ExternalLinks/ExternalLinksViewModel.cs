/*
 * Shows the selected store's external links and opens a tapped link in the browser.
 * InitializeAsync loads the links and description, then branches on how many links came back: none
 * calls NavigationService.InitializeAsync, exactly one opens that link at once and navigates back,
 * and two or more are left for the user to pick from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Models.Modules.ExternalLinks;
using BelroVio.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.ExternalLinks
{
    public class ExternalLinksViewModel : ViewModelBase, IThemedViewModel
    {
        public ExternalLinksViewModel()
        {
        }

        private string _description;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        private IEnumerable<ExternalLink> _links;

        public IEnumerable<ExternalLink> Links
        {
            get => _links;
            set => SetProperty(ref _links, value);
        }

        public ICommand TapLinkCommand => new Command<ExternalLink>(OnTapLinkCommand);

        private async void OnTapLinkCommand(ExternalLink externalLink)
        {
            // Browser.OpenAsync from Xamarin.Essentials opens the link's Url.
            await Browser.OpenAsync(externalLink.Url);
        }

        public override async Task InitializeAsync()
        {
            IsBusy = true;
            var content = await ApiClient.Modules.ExternalLinks.GetExternalLinksAsync(Variables.SelectedStore);
            Links = content.Items;
            Description = content.Description;
            // With zero links there is nothing to show, so navigation is reinitialized instead.
            if (content.Items.Count == 0)
            {
                await NavigationService.InitializeAsync();
            }

            if (content.Items.Count == 1)
            {
                // OnTapLinkCommand is async void, so NavigateBackAsync starts without waiting for
                // the browser to finish opening.
                OnTapLinkCommand(Links.First());
                await NavigationService.NavigateBackAsync();
            }

            IsBusy = false;
        }
    }
}
