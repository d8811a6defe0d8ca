/*
 * Turns a module type, a model id and a model type string into navigation to the matching screen.
 * The constructor only stores the three values. Redirect resolves the app module through
 * PageHelper and builds a backend model by name from the Locator container, giving it the id. It
 * then passes that model and the module to the navigation service. Detail screens receive the
 * typed model; list-style modules receive only the module.
 */
namespace BelroVio.Classes
{
    using System;
    using Helpers;
    using Sdk.Models.App;
    using Sdk.Models.Enums;
    using Sdk.Models.Interfaces;
    using Sdk.Models.Modules.Bookings;
    using Sdk.Models.Modules.Cards;
    using Sdk.Models.Modules.Events;
    using Sdk.Models.Modules.Posts;
    using Sdk.Models.Modules.Promotions;
    using Sdk.Models.Modules.Services;
    using Services.Navigation;
    using ViewModels.Base;
    using ViewModels.Modules.Abouts;
    using ViewModels.Modules.Bookings;
    using ViewModels.Modules.Cards;
    using ViewModels.Modules.Contacts;
    using ViewModels.Modules.Events;
    using ViewModels.Modules.ExternalLinks;
    using ViewModels.Modules.Gallery;
    using ViewModels.Modules.Offers;
    using ViewModels.Modules.Posts;
    using ViewModels.Modules.Promotions;
    using ViewModels.Modules.Services;

    public class NotificationRedirect
    {
        private readonly ModuleType _moduleType;
        private readonly string _modelId;
        private readonly string _modelType;

        public NotificationRedirect(ModuleType moduleType, string modelId, string modelType)
        {
            _moduleType = moduleType;
            _modelId = modelId;
            _modelType = modelType;
        }

        /// <summary>
        /// Redirect to internal page
        /// </summary>
        public async void Redirect()
        {
            // Because Redirect is async void, callers cannot await the navigation or catch
            // exceptions thrown after the first await.
            AppModule module;

            // get module type
            try
            {
                module = PageHelper.GetAppModule(_moduleType);
            }
            catch (Exception e)
            {
                // If PageHelper cannot resolve the module type, Redirect returns silently and
                // nothing is shown.
                return;
            }

            // get model from repository
            var modelClassName = _modelType.Substring(_modelType.LastIndexOf("\\", StringComparison.Ordinal) + 1, _modelType.Length - _modelType.LastIndexOf("\\", StringComparison.Ordinal) - 1);
            // The class name is the text after the last backslash, so App\Models\Post gives Post.
            // With no backslash, LastIndexOf is -1 and the whole string is used. That name must be
            // registered for ResolveNamed.
            var backendModel = Locator.Instance.ResolveNamed<IBackendModel>(modelClassName);
            // Only the id is set on the resolved model; its other fields stay as the container
            // created them.
            backendModel.Id = _modelId;

            var navigationService = Locator.Instance.Resolve<INavigationService>();

            // Switches on the Type of the module returned by PageHelper. Unknown, GeoPoints,
            // PushNotifications and ExpressBookings have no case, so they navigate nowhere.
            switch (module.Type)
            {
                case ModuleType.Gallery:

                    // navigate to photo gallery
                    await navigationService.NavigateToAsync<GalleryViewModel>(module);

                    break;
                case ModuleType.Posts:

                    // The cast throws InvalidCastException if the named model is not a Post. The
                    // Event, Service, Promotion and Offer cases behave the same way.
                    var post = (Post)backendModel;
                    await navigationService.NavigateToAsync<PostViewModel, Post>(post, module);

                    break;
                case ModuleType.Events:

                    var _event = (Event)backendModel;
                    await navigationService.NavigateToAsync<EventViewModel, Event>(_event, module);

                    break;
                case ModuleType.Services:

                    var service = (Service)backendModel;
                    await navigationService.NavigateToAsync<ServiceViewModel, Service>(service, module);

                    break;
                case ModuleType.Promotions:


                    var promotion = (Promotion)backendModel;
                    await navigationService.NavigateToAsync<PromotionViewModel, Promotion>(promotion, module);

                    break;
                case ModuleType.Cards:


                    // Cards build a new CardType holding only the id instead of casting the
                    // resolved model.
                    var cardType = new CardType { Id = backendModel.Id };
                    await navigationService.NavigateToAsync<CardViewModel, CardType>(cardType, module);

                    break;
                case ModuleType.Offers:

                    // The name is fully qualified because Sdk.Models.Modules.Offers is not
                    // imported here.
                    var offer = (Sdk.Models.Modules.Offers.Offer)backendModel;
                    await navigationService.NavigateToAsync<OfferViewModel, Sdk.Models.Modules.Offers.Offer>(offer, module);

                    break;
                case ModuleType.Bookings:

                    // navigate to bookings screen
                    await navigationService.NavigateToAsync<BookingsViewModel>(module);

                    break;
                case ModuleType.Aboutus:

                    await navigationService.NavigateToAsync<AboutViewModel>(module);

                    // Go to aboutus module
                    break;
                case ModuleType.ExternalLinks:

                    await navigationService.NavigateToAsync<ExternalLinksViewModel>(module);

                    // Go to external links
                    break;
                case ModuleType.Contacts:

                    await navigationService.NavigateToAsync<ContactsViewModel>(module);

                    // Go to Contacts module
                    break;
            }
        }
    }
}
