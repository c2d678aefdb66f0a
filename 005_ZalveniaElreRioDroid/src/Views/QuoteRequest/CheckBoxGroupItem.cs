/*
 * Base view for one CheckBoxGroup entry. The group sets IsSelected, and UpdateAnswer copies that
 * flag into the item's answer token.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Newtonsoft.Json.Linq;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest
{
    public abstract class CheckBoxGroupItem : RelativeLayout
    {
        protected const string IsChosenKey = "IsChosen";

        protected CheckBoxGroupItem(Context context) : base(context)
        {
            Initialize();
        }

        protected CheckBoxGroupItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public void Initialize()
        {
        }

		public virtual bool IsSelected
		{
			get; set;
		}

		/// <summary>
		/// The base version writes the flag under "IsChosen" and returns the same token it was
		/// given, changed in place.
		/// </summary>
		public virtual JToken UpdateAnswer(JToken answer)
        {
            answer[IsChosenKey] = IsSelected;
            return answer;
        }
    }
}
