/*
 * Recurrence options valued 0 to 4 in declaration order, with No as the default.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public enum BookingRecurringType
    {
        No,
        Weekly,
        Daily,
        Monthly,
        Once,
    }
}
