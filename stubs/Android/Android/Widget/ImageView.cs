// Stands in for android.widget.ImageView: keeps the drawable it shows (android:src of its layout
// element, or what is set).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        /// <summary>
        /// No attribute is read here, so android:src, android:scaleType and
        /// android:adjustViewBounds of a layout element are ignored, unlike Android, which applies
        /// them.
        /// </summary>
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }

        public ColorFilter ColorFilter { get; private set; }

        public ScaleType GetScaleType() => _scaleType;

        private ScaleType _scaleType = ScaleType.FitCenter;

        public bool AdjustViewBounds { get; private set; }

        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public virtual void SetImageResource(int resId) => SetImageDrawable(resId == 0 ? null : Resources.GetDrawable(resId));

        /// <summary>
        /// A null bitmap gives a null Drawable here, unlike Android, which still sets a
        /// BitmapDrawable that holds no bitmap.
        /// </summary>
        public virtual void SetImageBitmap(Bitmap bm) => SetImageDrawable(bm == null ? null : new BitmapDrawable(Resources, bm));

        /// <summary>
        /// A file URI (or a path) is decoded; null clears the image.
        /// </summary>
        public virtual void SetImageURI(Android.Net.Uri uri) => SetImageBitmap(uri == null ? null : BitmapFactory.DecodeFile(uri.Path, null));

        public void SetColorFilter(Color color) => SetColorFilter(color, PorterDuff.Mode.SrcAtop);

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);

        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;

        public virtual void SetScaleType(ScaleType scaleType) => _scaleType = scaleType;

        public virtual void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;

        public sealed class ScaleType : Java.Lang.Object
        {
            private readonly string _name;

            private ScaleType(string name)
            {
                _name = name;
            }

            public static ScaleType Center { get; } = new ScaleType("CENTER");

            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");

            public static ScaleType CenterInside { get; } = new ScaleType("CENTER_INSIDE");

            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");

            public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");

            public override string ToString() => _name;
        }
    }
}
