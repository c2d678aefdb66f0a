/*
 * Resizes, rotates and encodes bitmaps, chiefly to put photos upright from their EXIF orientation
 * tag and shrink them to fit the GPU's maximum texture size. RotateBitmap(path) reads the tag,
 * applies the matching matrix, then calls ResizeToNormalBitmap, which caps the longer side at
 * MaxTextureSize or at 3072 when that exceeds 4000. MaxTextureSize queries OpenGL ES through a
 * throwaway EGL context on API 21 and up and keeps the result in a static field; older versions
 * get a fixed 2048. The rotate and resize paths may recycle the bitmap passed in, so callers
 * should keep using only the returned one.
 */
using System;
using System.IO;

using Android.Graphics;
using Android.Media;
using Android.Opengl;

namespace Dorveza.Droid.Helpers
{
    public static class ImageUtils
    {
        /// <summary>
        /// Parent of the Personal special folder; the path is not normalized and keeps its ".."
        /// segment.
        /// </summary>
        public static readonly string BaseDir = global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), "..");
        /// <summary>
        /// Negative means not yet queried; MaxTextureSize stores the EGL result here on API 21 and
        /// up.
        /// </summary>
        private static int _maxTextureSize = -1;

        /// <summary>
        /// Scales so the longer side becomes maxImageSize while keeping aspect ratio, e.g.
        /// 4000x3000 with 1000 gives ratio min(0.25, 0.333) = 0.25 and 1000x750. The ratio may
        /// exceed 1, so smaller images are enlarged.
        /// </summary>
        public static Bitmap ScaleDown(Bitmap realImage, float maxImageSize, bool filter)
        {
            float ratio = Java.Lang.Math.Min(
                    (float)maxImageSize / realImage.Width,
                    (float)maxImageSize / realImage.Height);
            var width = Java.Lang.Math.Round(ratio * realImage.Width);
            var height = Java.Lang.Math.Round(ratio * realImage.Height);

            var newBitmap = Bitmap.CreateScaledBitmap(realImage, width, height, filter);

            return newBitmap;
        }

        public static Bitmap RotateBitmap(Bitmap source, float angle)
        {
            var matrix = new Android.Graphics.Matrix();
            matrix.PostRotate(angle);
            // The matrix version of CreateBitmap sizes the result to the rotated bounds, so a 90
            // degree turn swaps width and height.
            return Bitmap.CreateBitmap(source, 0, 0, source.Width, source.Height, matrix, true);
        }

        public static Bitmap RotateBitmap(this Bitmap imageBitmap, string path)
        {
            try
            {
                int exifRotateDegree = GetExifOrientation(path);
                // 1 is the normal orientation and also the default when the tag is absent, so only
                // the size cap applies.
                if (exifRotateDegree == 1)
                    return imageBitmap.ResizeToNormalBitmap(true);
                Android.Graphics.Matrix matrix = new Android.Graphics.Matrix();
                switch (exifRotateDegree)
                {
                    case 2:  //ExifInterface.ORIENTATION_FLIP_HORIZONTAL: // left right reversed mirror
                        matrix.SetScale(-1, 1);
                        break;
                    case 3: //ExifInterface.ORIENTATION_ROTATE_180: // upside down
                        matrix.SetRotate(180);
                        break;
                    case 4: //ExifInterface.ORIENTATION_FLIP_VERTICAL: // upside down mirror
                        matrix.SetRotate(180);
                        matrix.PostScale(-1, 1);
                        break;
                    case 5: //ExifInterface.ORIENTATION_TRANSPOSE: // flipped about top-left <--> bottom-right axis
                        matrix.SetRotate(90);
                        matrix.PostScale(-1, 1);
                        break;
                    case 6: //ExifInterface.ORIENTATION_ROTATE_90: // rotate 90 cw to right it
                        matrix.SetRotate(90);
                        break;
                    case 7: //ExifInterface.ORIENTATION_TRANSVERSE: // flipped about top-right <--> bottom-left axis
                        matrix.SetRotate(-90);
                        matrix.PostScale(-1, 1);
                        break;
                    case 8: //ExifInterface.ORIENTATION_ROTATE_270: // rotate 270 to right it
                        matrix.SetRotate(-90);
                        break;
                    // Undefined or unknown tag values leave the pixels untransformed and only cap
                    // the size.
                    default:
                        return imageBitmap.ResizeToNormalBitmap(true);
                }

                try
                {
                    Bitmap returnBitmap = Bitmap.CreateBitmap(imageBitmap, 0, 0, imageBitmap.Width, imageBitmap.Height, matrix, true);
                    var result = returnBitmap.ResizeToNormalBitmap(false);
                    // The original is recycled, and the rotated intermediate too when resizing
                    // produced a separate bitmap, so only the returned bitmap stays alive.
                    imageBitmap.Recycle();
                    if (returnBitmap != result)
                        returnBitmap.Recycle();
                    global::System.GC.Collect();
                    return result;
                }
                catch (Java.Lang.Exception)
                {
                    // If the transformed copy cannot be made, the original is only resized, and
                    // recycled if that makes a new bitmap.
                    return imageBitmap.ResizeToNormalBitmap(true);
                }
            }
            catch (Java.Lang.Exception)
            {

            }
            // A Java exception from reading the EXIF tag lands here and gets the same resize-only
            // treatment.
            return imageBitmap.ResizeToNormalBitmap(true);
        }

        public static int GetExifOrientation(string path)
        {
            ExifInterface exif = new ExifInterface(path);
            return exif.GetAttributeInt(ExifInterface.TagOrientation, 1);
        }

        /// <summary>
        /// Caps the longer side at the texture limit, e.g. with a limit of 8192 reduced to 3072, a
        /// 6000x4000 bitmap becomes 6000*3072/6000 = 3072 by 4000*3072/6000 = 2048; integer
        /// division truncates.
        /// </summary>
        public static Bitmap ResizeToNormalBitmap(this Bitmap bigBitmap, bool IsRecycle = false)
        {
            var sizeMax = MaxTextureSize;
            if (sizeMax > 4000)
                sizeMax = 3072;

            if (bigBitmap.Width <= sizeMax && bigBitmap.Height <= sizeMax)
                return bigBitmap;


            var widthOld = bigBitmap.Width;
            var heightOld = bigBitmap.Height;

            var BitmaxMax = Java.Lang.Math.Max(widthOld, heightOld);
            var widthNew = widthOld * sizeMax / BitmaxMax;
            var heightNew = heightOld * sizeMax / BitmaxMax;

            Bitmap smallBitmap = Bitmap.CreateScaledBitmap(bigBitmap, widthNew, heightNew, true);
            // The instance check keeps the returned bitmap from being recycled if the same object
            // comes back.
            if (IsRecycle && smallBitmap != bigBitmap)
            {
                bigBitmap.Recycle();
                global::System.GC.Collect();
            }

            return smallBitmap;


        }

        public static int MaxTextureSize
        {
            get
            {
                // Only a positive result is kept, so a query that yields 0 runs again on the next
                // access.
                if (_maxTextureSize > 0)
                    return _maxTextureSize;

                // Below API 21, 2048 is returned on each call and nothing is stored.
                if (DeviceUtil.DeviceOsVersion >= 21) //Android.OS.BuildVersionCodes.Lollipop
                {
                    _maxTextureSize = GetMaxSizeLollipop();
                }
                else
                    return 2048;

                return _maxTextureSize;
            }
        }

        /// <summary>
        /// Sets up an EGL display, a 64x64 pbuffer surface and an OpenGL ES 2 context only so
        /// GL_MAX_TEXTURE_SIZE can be read, because glGetIntegerv needs a current context;
        /// everything is torn down afterwards.
        /// </summary>
        static int GetMaxSizeLollipop()
        {
            var display = EGL14.EglGetDisplay(EGL14.EglDefaultDisplay);
            var version = new int[2];
            EGL14.EglInitialize(display, version, 0, version, 1);


            var configAttrs = new int[]
            {
                EGL14.EglColorBufferType, EGL14.EglRgbBuffer,
                EGL14.EglLevel, 0,
                EGL14.EglRenderableType, EGL14.EglOpenglEs2Bit,
                EGL14.EglSurfaceType, EGL14.EglPbufferBit,
                EGL14.EglNone
            };

            var configs = new EGLConfig[1];
            var numConfigs = new int[1];
            // Asks for at most one config with an RGB color buffer, ES 2 rendering and pbuffer
            // surface support.
            EGL14.EglChooseConfig(display, configAttrs, 0, configs, 0, 1, numConfigs, 0);
            var numConfig = numConfigs[0];
            var config = configs[0];

            // Build and activate a minimal pbuffer surface for the context.
            var surfaceAttrs = new int[]
            {
                EGL14.EglWidth, 64,
                EGL14.EglHeight, 64,
                EGL14.EglNone
            };

            var surface = EGL14.EglCreatePbufferSurface(display, config, surfaceAttrs, 0);


            var contextAttrs = new int[]
            {
                EGL14.EglContextClientVersion, 2,
                EGL14.EglNone
            };

            var context = EGL14.EglCreateContext(display, config, EGL14.EglNoContext, contextAttrs, 0);
            EGL14.EglMakeCurrent(display, surface, surface, context);


            // Request the maximum texture size.
            var maxSize = new int[1];
            // Runs while the temporary context is current; after the teardown below, no GL calls
            // can be made on it.
            GLES20.GlGetIntegerv(GLES20.GlMaxTextureSize, maxSize, 0);
            // Return the current context to "no surface" and destroy the now-unneeded context.
            EGL14.EglMakeCurrent(display, EGL14.EglNoSurface, EGL14.EglNoSurface, EGL14.EglNoContext);
            EGL14.EglDestroySurface(display, surface);
            EGL14.EglDestroyContext(display, context);
            EGL14.EglTerminate(display);

            var texSize = maxSize[0];
            return texSize;
        }

        /// <summary>
        /// PNG is lossless, so Android ignores the quality argument of 40 and the bytes hold the
        /// full image.
        /// </summary>
        public static byte[] ToByteArray(this Bitmap bmp)
        {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            bmp.Compress(Bitmap.CompressFormat.Png, 40, stream);
            return stream.ToArray();
        }
    }
}
