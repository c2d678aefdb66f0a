/*
 * Booking states valued 0 to 3 in declaration order; Pending is the default.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public enum BookingStatus
    {
        Pending,
        Accept,
        Decline,
        Hidden,
    }
}
