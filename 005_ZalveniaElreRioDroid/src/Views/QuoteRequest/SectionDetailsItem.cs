/*
 * A labelled row that shows a title, a value and a warning icon. The row layout is inflated once,
 * its child views are cached and its fonts are set. Every assignment to Value recomputes the icon
 * and title from Title, HasRequired and HasWarning, so those must be set before Value; the object
 * initializer in SectionDetailsView lists them first for this reason. Title must not be null
 * whenever the DOB comparison is reached.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest
{
    public class SectionDetailsItem : RelativeLayout
    {
        TextView _txtTitle;
        TextView _txtContent;
        TextView _txtRequired;
        ImageView _ivWarning;
        private Context _context;
        /// <summary>
        /// Guards Initialize so the layout is inflated at most once for each instance.
        /// </summary>
        private bool _isInitialize = false;

        public string Title { get; set; }

        /// <summary>
        /// Null or empty input is shown as a single space, so the getter then returns " " rather
        /// than what was assigned.
        /// </summary>
        public string Value
        {
            get => _txtContent.Text;
            set
            {
                var hasValue = !string.IsNullOrEmpty(value);
                if (hasValue)
                {
                    _txtContent.Text = value;
                }
                else
                {
                    _txtContent.Text = " ";
                }
                // With no value, the icon shows if either flag is set. With a value and the DOB
                // title, it follows HasWarning only. In every other case it is hidden. Example:
                // HasRequired true with "" shows the icon, but with "x" it hides it. _txtRequired
                // is cleared on every path.
                if (!hasValue && (HasRequired || HasWarning))
                {
                    _ivWarning.Visibility = ViewStates.Visible;
                    _txtRequired.Text = string.Empty;
                    _txtTitle.Text = Title;
                }
                else if(Title.Equals(AppResources.DOB))
                {
                    // For a date of birth the warning depends only on the warning flag once a
                    // value exists.
                    if (HasWarning)
                    {
                        _ivWarning.Visibility = ViewStates.Visible;
                        _txtRequired.Text = string.Empty;
                        _txtTitle.Text = Title;
                    }
                    else
                    {
                        _ivWarning.Visibility = ViewStates.Gone;
                        _txtRequired.Text = string.Empty;
                        _txtTitle.Text = Title;
                    }
                }
                else
                {
                    _ivWarning.Visibility = ViewStates.Gone;
                    _txtRequired.Text = string.Empty;
                    _txtTitle.Text = Title;
                }
            }
        }

        public bool HasRequired { get; set; }

        public bool HasWarning { get; set; }

        public SectionDetailsItem(Context context) : base(context)
        {
            _context = context;
            Initialize(context);
        }

        public SectionDetailsItem(Context context, IAttributeSet attr) : base(context, attr)
        {
            _context = context;
            Initialize(context);
        }

        public SectionDetailsItem(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _context = context;
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            if (!_isInitialize)
            {
                Inflate(context, Resource.Layout.SectionDetailsItem, this);
                InitViews();
                _isInitialize = true;
            }
        }

        private void InitViews()
        {
            _txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
            _txtContent = FindViewById<TextView>(Resource.Id.txtContent);
            _txtRequired = FindViewById<TextView>(Resource.Id.txtRequired);
            _ivWarning = FindViewById<ImageView>(Resource.Id.ivWarning);
            // The icon starts hidden until Value is first assigned.
            _ivWarning.Visibility = ViewStates.Gone;
            _txtRequired.SetTextColor(Color.Red);
            _txtRequired.Text = string.Empty;
            _txtTitle.SetTypeface(TypefaceManager.Instance.GetFont(_context, "Fonts/OpenSans-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
            _txtContent.SetTypeface(TypefaceManager.Instance.GetFont(_context, "Fonts/OpenSans-Semibold.ttf"), Android.Graphics.TypefaceStyle.Normal);
        }
    }
}
