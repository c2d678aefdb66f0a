using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// The customer's bookings, or one agent's when an agent id is given.
    /// </summary>
    public class MyBookingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Page size of each request; pages are asked for until one comes back short.
        /// </summary>
        private const int BookingsNumber = 20;

        private BookingManager _bookingManager;
        private RelayCommand<string, List<Booking>> _getBookingsServiceCommand;
        private List<Booking> _bookings;

        public BookingManager BookingManager => _bookingManager ?? (_bookingManager = ServiceLocator.Current.GetInstance<BookingManager>());

        public List<Booking> Bookings
        {
            get { return _bookings; }
            set { Set(() => Bookings, ref _bookings, value); }
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            _getBookingsServiceCommand = new RelayCommand<string, List<Booking>>(agentId =>
            {
                var bookings = new List<Booking>();
                List<Booking> page;
                do
                {
                    page = BookingManager.GetBookings(BookingsNumber, bookings.Count, agentId) ?? new List<Booking>();
                    bookings.AddRange(page);
                }
                while (page.Count == BookingsNumber);
                return bookings;
            });
        }

        /// <summary>
        /// Replaces the list with the server's; on failure the old list stays and the error is
        /// shown.
        /// </summary>
        public void LoadBookings(string agentId)
        {
            _getBookingsServiceCommand.ExecuteAsync(agentId, this, bookings => Bookings = bookings);
        }
    }
}
