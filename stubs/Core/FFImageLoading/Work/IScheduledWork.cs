// Stands in for FFImageLoading's IScheduledWork (not served here): a load under way.
namespace FFImageLoading.Work
{
    public interface IScheduledWork
    {
        bool IsCompleted { get; }

        bool IsCancelled { get; }

        void Cancel();
    }
}
