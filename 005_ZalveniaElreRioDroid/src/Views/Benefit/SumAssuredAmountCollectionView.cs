/*
 * Horizontal row of equal-width SumAssuredTotalAmountView bars, rebuilt on each SetAmounts call.
 * The Data setter maps each ISumAssuredObject to a name and amount pair and passes the pairs on.
 * Every bar is coloured with the app's MainColor1.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    /// <summary>
    /// One bar per sum assured, side by side; the largest amount fills its bar and the others are
    /// scaled to it.
    /// </summary>
    public class SumAssuredAmountCollectionView : LinearLayout
    {
        private IEnumerable<ISumAssuredObject> _data;

        public IEnumerable<ISumAssuredObject> Data
        {
            get => _data;
            set
            {
                _data = value;
                // Null Data passes null, which SetAmounts turns into an empty row.
                SetAmounts(value?.Select(item => (item.Name, item.Amount)));
            }
        }

        /// <summary>
        /// One bar per name and amount, in the given order.
        /// </summary>
        public void SetAmounts(IEnumerable<(string Name, double Amount)> amounts)
        {
            // Earlier bars are removed so each call replaces the row rather than adding to it.
            RemoveAllViews();
            var items = amounts?.ToList() ?? new List<(string Name, double Amount)>();
            // An empty list gives a max of 0, so no division is attempted.
            var maxAmount = items.Count > 0 ? items.Max(item => item.Amount) : 0;
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            foreach (var item in items)
            {
                // Amounts 200, 50 and 100 give percents 1, 0.25 and 0.5. When the max is 0 or
                // below, every bar gets 0.
                var itemView = new SumAssuredTotalAmountView(Context)
                {
                    Name = item.Name,
                    TotalAmountText = string.Format(AppResources.CurrencyTextUnit, NumberUtils.GetLocalizedNumber(item.Amount)),
                    Percent = maxAmount > 0 ? (float)(item.Amount / maxAmount) : 0,
                    PercentColor = color
                };
                // Width 0 with weight 1 gives each bar an equal share of the width.
                AddView(itemView, new LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1));
            }
        }

        public SumAssuredAmountCollectionView(Context context) : base(context)
        {
            Orientation = Orientation.Horizontal;
        }

        public SumAssuredAmountCollectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Horizontal;
        }
    }
}
