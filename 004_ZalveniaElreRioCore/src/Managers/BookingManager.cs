namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// Bookings with agents. AppCore registers it; no screen of the core calls it yet.
    /// </summary>
    public class BookingManager : BaseManager
    {
    }
}
