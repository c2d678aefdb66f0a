using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views.InputMethods;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// A one-line search box: each change of its text by the user is told through OnValueChanged,
    /// with the box as sender, and the keyboard's search key through OnSearchButtonClicked, with
    /// the text.
    /// </summary>
    public class SearchView : AppCompatEditText
    {
        private bool _isSettingSearchText;

        public event EventHandler<string> OnSearchButtonClicked;

        public event EventHandler OnValueChanged;

        public SearchView(Context context) : base(context)
        {
            Initialize();
        }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Text set here by the caller is not told through OnValueChanged, so it starts no lookup of
        /// its own.
        /// </summary>
        public string SearchText
        {
            get => Text;
            set
            {
                _isSettingSearchText = true;
                Text = value;
                _isSettingSearchText = false;
            }
        }

        public string HintText
        {
            get => Hint;
            set => Hint = value;
        }

        private void Initialize()
        {
            ImeOptions = ImeAction.Search;
            TextChanged += (sender, e) =>
            {
                if (!_isSettingSearchText)
                {
                    OnValueChanged?.Invoke(this, EventArgs.Empty);
                }
            };
            EditorAction += (sender, e) =>
            {
                e.Handled = e.ActionId == ImeAction.Search;
                if (e.Handled)
                {
                    OnSearchButtonClicked?.Invoke(this, SearchText);
                }
            };
        }
    }
}
