using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// Bookings with agents, straight from the server; nothing is kept locally.
    /// </summary>
    public class BookingManager : BaseManager
    {
        /// <summary>
        /// take is the page size and skip the offset; a null agent id asks for every agent's
        /// bookings.
        /// </summary>
        public List<Booking> GetBookings(int take, int skip, string agentId)
        {
            return ServiceManager.GetBookings(take, skip, agentId);
        }

        public Booking GetBookingDetails(string bookingId)
        {
            return ServiceManager.GetBookingDetails(bookingId);
        }

        public bool UpdateBookingStatus(string bookingId, BookingStatus status)
        {
            return ServiceManager.UpdateBookingStatus(bookingId, status);
        }

        public bool DeleteBooking(string bookingId)
        {
            return ServiceManager.DeleteBooking(bookingId);
        }
    }
}
