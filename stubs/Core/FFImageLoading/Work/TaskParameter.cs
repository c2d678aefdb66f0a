// Stands in for FFImageLoading's TaskParameter (not served here): one image load, set up fluently
// (source, down-sampling, transformations, retries, callbacks). The platform's Into/IntoAsync run
// it into a view, reading the settings below.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace FFImageLoading.Work
{
    public class TaskParameter
    {
        private readonly List<ITransformation> _transformations = new List<ITransformation>();

        internal TaskParameter(Func<CancellationToken, Task<byte[]>> source, string compiledResource)
        {
            Source = source;
            CompiledResource = compiledResource;
        }

        /// <summary>
        /// Reads the image's bytes; null for a compiled resource.
        /// </summary>
        public Func<CancellationToken, Task<byte[]>> Source { get; }

        /// <summary>
        /// The name of a drawable of the app's resources, or null.
        /// </summary>
        public string CompiledResource { get; }

        public IReadOnlyList<ITransformation> Transformations => _transformations;

        public int DownSampleWidth { get; private set; }

        public int DownSampleHeight { get; private set; }

        public bool DownSampleUseDipUnits { get; private set; }

        public int RetryCount { get; private set; }

        public int RetryDelayInMs { get; private set; }

        public LoadingPriority Priority { get; private set; }

        public bool FadeAnimationEnabled { get; private set; }

        public Action<Exception> OnError { get; private set; }

        public Action<IScheduledWork> OnFinish { get; private set; }

        public TaskParameter Transform(ITransformation transformation)
        {
            _transformations.Add(transformation);
            return this;
        }

        /// <summary>
        /// Scales the image down to the width or height in pixels (0: follow the other one's
        /// ratio); a smaller image is left as it is.
        /// </summary>
        public TaskParameter DownSample(int width = 0, int height = 0, bool allowUpscale = false)
        {
            DownSampleWidth = width;
            DownSampleHeight = height;
            DownSampleUseDipUnits = false;
            return this;
        }

        public TaskParameter DownSampleInDip(int width = 0, int height = 0, bool allowUpscale = false)
        {
            DownSample(width, height, allowUpscale);
            DownSampleUseDipUnits = true;
            return this;
        }

        public TaskParameter FadeAnimation(bool enabled, bool? enabledOnCachedImages = null, int? duration = null)
        {
            FadeAnimationEnabled = enabled;
            return this;
        }

        public TaskParameter Retry(int retryCount = 0, int millisecondDelay = 0)
        {
            RetryCount = retryCount;
            RetryDelayInMs = millisecondDelay;
            return this;
        }

        public TaskParameter WithPriority(LoadingPriority priority)
        {
            Priority = priority;
            return this;
        }

        public TaskParameter Error(Action<Exception> action)
        {
            OnError = action;
            return this;
        }

        public TaskParameter Finish(Action<IScheduledWork> action)
        {
            OnFinish = action;
            return this;
        }
    }
}
