// Stands in for FFImageLoading's platform extensions (not served here): running a load into an
// image view. The bytes are read, decoded, scaled down, transformed, then set on the view on the
// UI thread. Error is told of a failure, Finish always at the end.
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public static class TaskParameterExtensions
    {
        /// <summary>
        /// Starts the load; the image is set on the view on the UI thread.
        /// </summary>
        public static IScheduledWork Into(this TaskParameter parameters, ImageView imageView)
        {
            var work = new ScheduledWork();
            _ = RunAsync(parameters, imageView, work);
            return work;
        }

        /// <summary>
        /// Completes once the image is set, or fails with the load's error.
        /// </summary>
        public static Task IntoAsync(this TaskParameter parameters, ImageView imageView) => RunAsync(parameters, imageView, new ScheduledWork());

        private static async Task RunAsync(TaskParameter parameters, ImageView view, ScheduledWork work)
        {
            try
            {
                Bitmap bitmap = null;
                for (var attempt = 0; bitmap == null; attempt++)
                {
                    try
                    {
                        bitmap = await Task.Run(() => LoadAsync(parameters, view, work), work.Token);
                    }
                    catch (Exception) when (attempt < parameters.RetryCount && !work.IsCancelled)
                    {
                        await Task.Delay(parameters.RetryDelayInMs);
                    }
                }

                await OnUi(() => view.SetImageBitmap(bitmap));
            }
            catch (Exception e)
            {
                await OnUi(() => parameters.OnError?.Invoke(e));
                throw;
            }
            finally
            {
                work.IsCompleted = true;
                await OnUi(() => parameters.OnFinish?.Invoke(work));
            }
        }

        private static async Task<Bitmap> LoadAsync(TaskParameter parameters, ImageView view, ScheduledWork work)
        {
            var scale = parameters.DownSampleUseDipUnits ? view.Resources.DisplayMetrics.Density : 1;
            int width = (int)(parameters.DownSampleWidth * scale), height = (int)(parameters.DownSampleHeight * scale);
            Bitmap bitmap;
            if (parameters.CompiledResource != null)
            {
                bitmap = FromResource(parameters.CompiledResource, view, width, height);
            }
            else
            {
                var bytes = await parameters.Source(work.Token);
                bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length) ?? throw new InvalidOperationException("The data is not an image");
            }

            if ((width > 0 && width < bitmap.Width) || (height > 0 && height < bitmap.Height))
            {
                var ratio = Math.Min(width > 0 ? (double)width / bitmap.Width : double.MaxValue, height > 0 ? (double)height / bitmap.Height : double.MaxValue);
                bitmap = Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * ratio)), Math.Max(1, (int)(bitmap.Height * ratio)), true);
            }

            foreach (var transformation in parameters.Transformations)
            {
                bitmap = (Bitmap)transformation.Transform(bitmap);
            }

            return bitmap;
        }

        /// <summary>
        /// An image file as it is; another drawable (a shape) drawn at the asked size, else 48dp.
        /// </summary>
        private static Bitmap FromResource(string name, ImageView view, int width, int height)
        {
            var id = view.Resources.GetIdentifier(name, "drawable", null);
            if (id == 0)
            {
                throw new Android.Content.Res.Resources.NotFoundException("drawable/" + name);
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
