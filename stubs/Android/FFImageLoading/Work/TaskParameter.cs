// Stands in for FFImageLoading's TaskParameter (not served here): one image load, set up fluently
// (source, down-sampling, transformations, retries, callbacks) and run into a view: the bytes are
// read, decoded, scaled down, transformed, then set on the view on the UI thread. Error is told
// of a failure, Finish always at the end.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Widget;

namespace FFImageLoading.Work
{
    public class TaskParameter : IScheduledWork
    {
        private readonly Func<CancellationToken, Task<byte[]>> _source;
        private readonly string _compiledResource;
        private readonly List<ITransformation> _transformations = new List<ITransformation>();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private Action<Exception> _onError;
        private Action<IScheduledWork> _onFinish;
        private int _width;
        private int _height;
        private bool _inDip;
        private int _retryCount;
        private int _retryDelay;

        internal TaskParameter(Func<CancellationToken, Task<byte[]>> source, string compiledResource)
        {
            _source = source;
            _compiledResource = compiledResource;
        }

        public bool IsCompleted { get; private set; }

        public bool IsCancelled => _cancel.IsCancellationRequested;

        public LoadingPriority Priority { get; private set; }

        public bool FadeAnimationEnabled { get; private set; }

        public void Cancel() => _cancel.Cancel();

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
            _width = width;
            _height = height;
            _inDip = false;
            return this;
        }

        public TaskParameter DownSampleInDip(int width = 0, int height = 0, bool allowUpscale = false)
        {
            DownSample(width, height, allowUpscale);
            _inDip = true;
            return this;
        }

        public TaskParameter FadeAnimation(bool enabled, bool? enabledOnCachedImages = null, int? duration = null)
        {
            FadeAnimationEnabled = enabled;
            return this;
        }

        public TaskParameter Retry(int retryCount = 0, int millisecondDelay = 0)
        {
            _retryCount = retryCount;
            _retryDelay = millisecondDelay;
            return this;
        }

        public TaskParameter WithPriority(LoadingPriority priority)
        {
            Priority = priority;
            return this;
        }

        public TaskParameter Error(Action<Exception> action)
        {
            _onError = action;
            return this;
        }

        public TaskParameter Finish(Action<IScheduledWork> action)
        {
            _onFinish = action;
            return this;
        }

        internal async Task RunAsync(ImageView view)
        {
            try
            {
                Bitmap bitmap = null;
                for (var attempt = 0; bitmap == null; attempt++)
                {
                    try
                    {
                        bitmap = await Task.Run(() => LoadAsync(view), _cancel.Token);
                    }
                    catch (Exception) when (attempt < _retryCount && !IsCancelled)
                    {
                        await Task.Delay(_retryDelay);
                    }
                }

                await OnUi(() => view.SetImageBitmap(bitmap));
            }
            catch (Exception e)
            {
                await OnUi(() => _onError?.Invoke(e));
                throw;
            }
            finally
            {
                IsCompleted = true;
                await OnUi(() => _onFinish?.Invoke(this));
            }
        }

        private async Task<Bitmap> LoadAsync(ImageView view)
        {
            var density = view.Resources.DisplayMetrics.Density;
            int width = (int)(_width * (_inDip ? density : 1)), height = (int)(_height * (_inDip ? density : 1));
            Bitmap bitmap;
            if (_compiledResource != null)
            {
                bitmap = FromResource(view, width, height);
            }
            else
            {
                var bytes = await _source(_cancel.Token);
                bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length) ?? throw new InvalidOperationException("The data is not an image");
            }

            if ((width > 0 && width < bitmap.Width) || (height > 0 && height < bitmap.Height))
            {
                var scale = Math.Min(width > 0 ? (double)width / bitmap.Width : double.MaxValue, height > 0 ? (double)height / bitmap.Height : double.MaxValue);
                bitmap = Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)), true);
            }

            foreach (var transformation in _transformations)
            {
                bitmap = transformation.Transform(bitmap);
            }

            return bitmap;
        }

        /// <summary>
        /// An image file as it is; another drawable (a shape) drawn at the asked size, else 48dp.
        /// </summary>
        private Bitmap FromResource(ImageView view, int width, int height)
        {
            var id = view.Resources.GetIdentifier(_compiledResource, "drawable", null);
            if (id == 0)
            {
                throw new Android.Content.Res.Resources.NotFoundException("drawable/" + _compiledResource);
            }

            var drawable = view.Resources.GetDrawable(id);
            if (drawable is Android.Graphics.Drawables.BitmapDrawable image)
            {
                return image.Bitmap;
            }

            var side = (int)(48 * view.Resources.DisplayMetrics.Density);
            var bitmap = Bitmap.CreateBitmap(width > 0 ? width : height > 0 ? height : side, height > 0 ? height : width > 0 ? width : side, Bitmap.Config.Argb8888);
            drawable.SetBounds(0, 0, bitmap.Width, bitmap.Height);
            drawable.Draw(new Canvas(bitmap));
            return bitmap;
        }

        private static Task OnUi(Action action)
        {
            var done = new TaskCompletionSource<bool>();
            new Handler(Looper.MainLooper).Post(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }
}
