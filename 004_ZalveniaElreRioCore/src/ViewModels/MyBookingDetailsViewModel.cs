/*
 * Loads, updates and deletes one booking through BookingManager, running each server call in a
 * relay command and storing the result in Booking through Set. LoadBooking has to come first: the
 * update and delete commands read Booking.BookingId, so they need a loaded Booking.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// One booking: the customer answers it or removes it.
    /// </summary>
    public class MyBookingDetailsViewModel : BaseViewModel
    {
        private BookingManager _bookingManager;
        private RelayCommand<string, Booking> _getBookingServiceCommand;
        private RelayCommand<BookingStatus, Booking> _updateStatusServiceCommand;
        private RelayCommandEx<bool> _deleteBookingServiceCommand;
        private Booking _booking;

        /// <summary>
        /// Resolved from the service locator on first use and then kept.
        /// </summary>
        public BookingManager BookingManager => _bookingManager ?? (_bookingManager = ServiceLocator.Current.GetInstance<BookingManager>());

        public Booking Booking
        {
            get { return _booking; }
            set { Set(() => Booking, ref _booking, value); }
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            // The id comes in as the execution argument rather than from Booking, so this command
            // works before any booking is loaded.
            _getBookingServiceCommand = new RelayCommand<string, Booking>(bookingId => BookingManager.GetBookingDetails(bookingId));

            // After a status change the booking is read again, so the screen shows what the
            // server keeps.
            _updateStatusServiceCommand = new RelayCommand<BookingStatus, Booking>(status =>
                BookingManager.UpdateBookingStatus(Booking.BookingId, status) ? BookingManager.GetBookingDetails(Booking.BookingId) : Booking);

            // Gives back the manager's bool; DeleteBooking decides what to do with it.
            _deleteBookingServiceCommand = new RelayCommandEx<bool>(() => BookingManager.DeleteBooking(Booking.BookingId));
        }

        public void LoadBooking(string bookingId)
        {
            // Whatever the command returns replaces Booking.
            _getBookingServiceCommand.ExecuteAsync(bookingId, this, booking => Booking = booking);
        }

        public void UpdateStatus(BookingStatus status)
        {
            // When UpdateBookingStatus returns false, the command hands back the current Booking,
            // so the same object is set again.
            _updateStatusServiceCommand.ExecuteAsync(status, this, booking => Booking = booking);
        }

        /// <summary>
        /// Leaves the screen once the server has removed the booking.
        /// </summary>
        public void DeleteBooking()
        {
            // On false the screen stays open and nothing further happens.
            _deleteBookingServiceCommand.ExecuteAsync(this, deleted =>
            {
                if (deleted)
                {
                    Navigator.GoBack();
                }
            });
        }
    }
}
