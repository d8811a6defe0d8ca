/*
 * Groups the thirteen per-module repositories behind one object so callers can reach each module's
 * requests from a single entry point.
 */
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class ModulesRepository : BaseRepository
    {
        /// <summary>
        /// Every getter here constructs a fresh repository on each read, so two reads of Gallery
        /// yield two distinct objects and nothing is cached or shared between them through this
        /// class; any field added to a module repository would not survive between reads of its
        /// property.
        /// </summary>
        public GalleryRepository Gallery { get { return new GalleryRepository(); } }
        public ServicesRepository Services { get { return new ServicesRepository(); } }
        public PromotionsRepository Promotions { get { return new PromotionsRepository(); } }
        public BookingsRepository Bookings { get { return new BookingsRepository(); } }
        public CardsRepository Cards { get { return new CardsRepository(); } }
        public AboutsRepository Abouts { get { return new AboutsRepository(); } }
        public OffersRepository Offers { get { return new OffersRepository(); } }
        public EventsRepository Events { get { return new EventsRepository(); } }
        public PostsRepository Posts { get { return new PostsRepository(); } }
        public NotificationsRepository Notifications { get { return new NotificationsRepository(); } }
        public ExternalLinksRepository ExternalLinks { get { return new ExternalLinksRepository(); } }
        public ContactsRepository Contacts { get { return new ContactsRepository(); } }
        public ExpressBookingsRepository ExpressBookings { get { return new ExpressBookingsRepository(); } }
    }
}
