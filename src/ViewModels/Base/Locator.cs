/*
 * Wraps an Autofac container as a process-wide service locator. The constructor registers services
 * against their interfaces, view models as themselves and backend model types under string keys,
 * and Register can add more. Build then creates the container, which every Resolve method reads,
 * so Build must run after all registrations and before any resolve.
 */
using Autofac;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Interfaces;
using BelroVio.Sdk.Models.Modules.Bookings;
using BelroVio.Sdk.Models.Modules.Cards;
using BelroVio.Sdk.Models.Modules.Events;
using BelroVio.Sdk.Models.Modules.Offers;
using BelroVio.Sdk.Models.Modules.Posts;
using BelroVio.Sdk.Models.Modules.Promotions;
using BelroVio.Sdk.Models.Modules.Services;
using BelroVio.Services.Analytic;
using BelroVio.Services.Dialog;
using BelroVio.Services.File;
using BelroVio.Services.Navigation;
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
using BelroVio.ViewModels.Navigation;
using System;

namespace BelroVio.ViewModels.Base
{
    public class Locator
    {
        /// <summary>
        /// Single shared instance; ViewModelBase resolves its services from it, so registrations
        /// and Build must target this instance.
        /// </summary>
        public static Locator Instance { get; } = new Locator();

        /// <summary>
        /// Null until Build runs.
        /// </summary>
        private IContainer _container;

        /// <summary>
        /// Collects registrations from the constructor and Register until Build turns it into the
        /// container.
        /// </summary>
        private ContainerBuilder containerBuilder;

        public Locator()
        {
            containerBuilder = new ContainerBuilder();

            // Services
            containerBuilder.RegisterType<AnalyticService>().As<IAnalyticService>();
            // Services are exposed only through their interfaces, so resolving DialogService by
            // its class type would fail.
            containerBuilder.RegisterType<DialogService>().As<IDialogService>();
            containerBuilder.RegisterType<NavigationService>().As<INavigationService>();
            containerBuilder.RegisterType<FileService>().As<IFileService>();

            // Concrete view models registered as themselves and resolved by class type; Autofac's
            // default gives a new instance per resolve.
            containerBuilder.RegisterType<ConnectionErrorViewModel>();
            containerBuilder.RegisterType<InitAppErrorViewModel>();
            containerBuilder.RegisterType<PreviewSelectorViewModel>();
            containerBuilder.RegisterType<DashboardViewModel>();
            containerBuilder.RegisterType<LoginViewModel>();
            containerBuilder.RegisterType<RegisterViewModel>();
            containerBuilder.RegisterType<MainViewModel>();
            containerBuilder.RegisterType<MenuViewModel>();

            // Modules
            containerBuilder.RegisterType<GalleryViewModel>();
            // Module view models, likewise resolvable only by their own class.
            containerBuilder.RegisterType<ServicesViewModel>();
            containerBuilder.RegisterType<ServiceViewModel>();
            containerBuilder.RegisterType<ServiceCategoriesViewModel>();
            containerBuilder.RegisterType<PromotionsViewModel>();
            containerBuilder.RegisterType<PromotionViewModel>();
            containerBuilder.RegisterType<RequestBookingViewModel>();
            containerBuilder.RegisterType<AboutViewModel>();
            containerBuilder.RegisterType<CardsViewModel>();
            containerBuilder.RegisterType<OffersViewModel>();
            containerBuilder.RegisterType<OfferViewModel>();
            containerBuilder.RegisterType<BookingsViewModel>();
            containerBuilder.RegisterType<BookingViewModel>();
            containerBuilder.RegisterType<CardViewModel>();
            containerBuilder.RegisterType<HistoryViewModel>();
            containerBuilder.RegisterType<PrizesViewModel>();
            containerBuilder.RegisterType<PostsViewModel>();
            containerBuilder.RegisterType<PostViewModel>();
            containerBuilder.RegisterType<EventsViewModel>();
            containerBuilder.RegisterType<EventViewModel>();
            containerBuilder.RegisterType<NotificationsViewModel>();
            containerBuilder.RegisterType<NotificationViewModel>();
            containerBuilder.RegisterType<ExternalLinksViewModel>();
            containerBuilder.RegisterType<ExpressBookingFormPageViewModel>();
            containerBuilder.RegisterType<ContactsViewModel>();
            
            // Backend Model
            RegisterBackendModel();
        }

        void RegisterBackendModel()
        {
            // Each backend model type is keyed by a string, so a name such as "Reservation" yields
            // a Booking through ResolveNamed<IBackendModel>; some keys differ from class names,
            // e.g. "Media" gives Image and "Posts" gives Post.
            containerBuilder.RegisterType<Service>().Named<IBackendModel>("Service");
            containerBuilder.RegisterType<Booking>().Named<IBackendModel>("Reservation");
            containerBuilder.RegisterType<Sdk.Models.Image>().Named<IBackendModel>("Media");
            containerBuilder.RegisterType<Promotion>().Named<IBackendModel>("Promotion");
            containerBuilder.RegisterType<Offer>().Named<IBackendModel>("Offer");
            containerBuilder.RegisterType<Event>().Named<IBackendModel>("Event");
            containerBuilder.RegisterType<ServiceCategory>().Named<IBackendModel>("ServiceCategory");
            containerBuilder.RegisterType<Post>().Named<IBackendModel>("Posts");
            containerBuilder.RegisterType<Card>().Named<IBackendModel>("Card");
        }

        /// <summary>
        /// Fails if Build has not run, since the container is still null; unregistered types raise
        /// Autofac's resolution exception.
        /// </summary>
        public T Resolve<T>() => _container.Resolve<T>();
        public object Resolve(Type type) => _container.Resolve(type);
        /// <summary>
        /// Name and type must both match a registration; an unknown name throws rather than
        /// returning null.
        /// </summary>
        public T ResolveNamed<T>(string name) => _container.ResolveNamed<T>(name);
        public object ResolveNamed(String name, Type type) =>
            _container.ResolveNamed(name, type);
        /// <summary>
        /// Lets other code add interface mappings before Build; a later registration for the same
        /// interface overrides the constructor's, because Autofac resolves the last one registered.
        /// </summary>
        public void Register<TInterface, TImplementation>() where TImplementation : TInterface =>
        containerBuilder.RegisterType<TImplementation>().As<TInterface>();

        /// <summary>
        /// Registers a class as itself only, with no interface mapping.
        /// </summary>
        public void Register<T>() where T : class =>
        containerBuilder.RegisterType<T>();

        /// <summary>
        /// Must run exactly once, after every registration; an Autofac ContainerBuilder cannot be
        /// built twice.
        /// </summary>
        public void Build()
        {
            _container = containerBuilder.Build();
        }
    }
}
