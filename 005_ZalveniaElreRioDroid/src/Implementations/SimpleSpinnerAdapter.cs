/*
 * Spinner adapter over a string array that binds each string to a recycled or freshly inflated
 * AppCompatTextView. The closed spinner shows the text with no padding, while drop-down rows get
 * the Padding dimension on every side.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    public class SimpleSpinnerAdapter : ArrayAdapter<string>
    {
        private readonly int _itemResourceId;
        private readonly string[] _data;

        public SimpleSpinnerAdapter(Context context, int itemResourceId, string[] data) : base(context, itemResourceId, data)
        {
            _itemResourceId = itemResourceId;
            _data = data;
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            var view = GetView(convertView);
            view.Text = _data[position];
            var padding = Context.Resources.GetDimensionPixelSize(Resource.Dimension.Padding);
            view.SetPadding(padding, padding, padding, padding);
            return view;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = GetView(convertView);
            view.Text = _data[position];
            view.SetPadding(0, 0, 0, 0);
            return view;
        }

        private AppCompatTextView GetView(View convertView)
        {
            // A recycled view of another type is ignored and a new one inflated; the item layout's
            // root must be an AppCompatTextView or the cast throws.
            if (convertView != null && convertView is AppCompatTextView)
                return (AppCompatTextView)convertView;

            // Inflated without a parent, so the root's layout attributes are not resolved against
            // the spinner.
            return (AppCompatTextView)LayoutInflater.From(Context).Inflate(_itemResourceId, null);
        }
    }
}
