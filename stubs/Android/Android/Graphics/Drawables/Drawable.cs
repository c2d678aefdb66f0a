// Stands in for android.graphics.drawable.Drawable; nothing is drawn on screen. A drawable of the
// app's resources is a BitmapDrawable for an image file, a GradientDrawable for a <shape>, a
// ColorDrawable for a colour value, and a plain drawable for any other XML.
using System;
using System.Linq;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        protected Drawable()
        {
        }

        protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Rect Bounds { get; private set; } = new Rect();

        /// <summary>
        /// The drawable's own size; -1 when it has none (a colour or a shape).
        /// </summary>
        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        public ColorFilter ColorFilter { get; private set; }

        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);

        public void SetTint(int tintColor) => ColorFilter = new PorterDuffColorFilter(new Color(tintColor), PorterDuff.Mode.SrcIn);

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);

        /// <summary>
        /// Draws into the canvas within the bounds.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
        }

        internal static Drawable FromResource(Resources resources, int id)
        {
            var (type, name) = ResourceStore.Entry(id);
            var value = ResourceStore.Value(type, name);
            if (value != null)
            {
                return new ColorDrawable(Color.ParseColor(ResourceStore.Resolve(value.Value.Trim())));
            }

            var bitmap = BitmapFactory.DecodeResource(resources, id);
            if (bitmap != null)
            {
                return new BitmapDrawable(resources, bitmap);
            }

            var xml = ResourceStore.Xml(id) ?? throw new Resources.NotFoundException("Drawable resource ID #0x" + id.ToString("x"));
            if (xml.Name.LocalName == "shape")
            {
                var drawable = new GradientDrawable();
                var solid = (string)xml.Element("solid")?.Attribute(ResourceStore.AndroidNs + "color");
                if (solid != null)
                {
                    drawable.SetColor(Color.ParseColor(ResourceStore.Resolve(solid)));
                }

                return drawable;
            }

            return new StateListDrawable();
        }
    }
}
