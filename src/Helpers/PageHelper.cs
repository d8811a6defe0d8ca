using System;
using System.Linq;
using BelroVio.Sdk.Models.App;
using BelroVio.Sdk.Models.Enums;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Modules.Abouts;
using BelroVio.ViewModels.Modules.Bookings;
using BelroVio.ViewModels.Modules.Cards;
using BelroVio.ViewModels.Modules.Contacts;
using BelroVio.ViewModels.Modules.Events;
using BelroVio.ViewModels.Modules.ExpressBookings;
using BelroVio.ViewModels.Modules.ExternalLinks;
using BelroVio.ViewModels.Modules.Gallery;
using BelroVio.ViewModels.Modules.Notifications;
using BelroVio.ViewModels.Modules.Offers;
using BelroVio.ViewModels.Modules.Posts;
using BelroVio.ViewModels.Modules.Promotions;
using BelroVio.ViewModels.Modules.Services;

namespace BelroVio.Helpers
{
    /// <summary>
    /// Links a module type to the view model that opens it and to the selected store's module.
    /// </summary>
    public static class PageHelper
    {
        /// <summary>
        /// Null (the Home entry) gives the dashboard; a type without a page gives null.
        /// </summary>
        public static Type GetPage(ModuleType? type)
        {
            switch (type)
            {
                case null: return typeof(DashboardViewModel);
                case ModuleType.Cards: return typeof(CardsViewModel);
                case ModuleType.Events: return typeof(EventsViewModel);
                case ModuleType.Gallery: return typeof(GalleryViewModel);
                case ModuleType.Contacts: return typeof(ContactsViewModel);
                case ModuleType.Offers: return typeof(OffersViewModel);
                case ModuleType.Posts: return typeof(PostsViewModel);
                case ModuleType.Promotions: return typeof(PromotionsViewModel);
                case ModuleType.PushNotifications: return typeof(NotificationsViewModel);
                case ModuleType.Bookings: return typeof(BookingsViewModel);
                case ModuleType.Aboutus: return typeof(AboutViewModel);
                case ModuleType.Services: return typeof(ServiceCategoriesViewModel);
                case ModuleType.ExternalLinks: return typeof(ExternalLinksViewModel);
                case ModuleType.ExpressBookings: return typeof(ExpressBookingFormPageViewModel);
                default: return null;
            }
        }

        /// <summary>
        /// Throws when the selected store has no module of that type.
        /// </summary>
        public static AppModule GetAppModule(ModuleType type)
        {
            return Variables.SelectedStore.Modules.First(module => module.Type == type);
        }
    }
}
