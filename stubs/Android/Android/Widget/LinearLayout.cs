// Stands in for android.widget.LinearLayout: its children in a row or a column.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Orientation = (attrs as XmlAttributeSet)?.Get("android:orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs, defStyleAttr)
        {
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }

        /// <summary>
        /// WeightSum starts at 0 here, unlike Android's -1, which means the children's weights are
        /// summed.
        /// </summary>
        public float WeightSum { get; set; }

        public GravityFlags Gravity { get; private set; }

        /// <summary>
        /// The gravity is stored as given and starts at 0, unlike Android, which starts at start
        /// and top and fills in either axis a given gravity leaves out.
        /// </summary>
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        /// <summary>
        /// Stands in for LinearLayout.LayoutParams: margins, a weight and a gravity.
        /// </summary>
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(Orientation == Orientation.Horizontal ? ViewGroup.LayoutParams.WrapContent : ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                // Only the weight is read here; Gravity stays -1, unlike Android, which reads
                // android:layout_gravity.
                Weight = float.TryParse(((XmlAttributeSet)attrs).Resolved("android:layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var weight) ? weight : 0;
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }
}
