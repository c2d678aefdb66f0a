// Stands in for FFImageLoading's running image load (not served here): the IScheduledWork that
// Into hands back and Finish is told of.
using System.Threading;

namespace FFImageLoading.Work
{
    internal class ScheduledWork : IScheduledWork
    {
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();

        public bool IsCompleted { get; internal set; }

        public bool IsCancelled => _cancel.IsCancellationRequested;

        public CancellationToken Token => _cancel.Token;

        public void Cancel() => _cancel.Cancel();
    }
}
