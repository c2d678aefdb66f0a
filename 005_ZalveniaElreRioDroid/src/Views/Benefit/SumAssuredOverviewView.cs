/*
 * Horizontal layout with a column holding the icon and the policy counter on the left, and a bar
 * row taking the rest. SetData finds the icon among the given categories by exact Name match, sets
 * the counter to the policy count, and hands the sums assured to the bar row.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    /// <summary>
    /// A product category's sums assured: its icon and number of policies beside one bar per kind
    /// of sum assured.
    /// </summary>
    public class SumAssuredOverviewView : LinearLayout
    {
        private ImageViewAsync _iconImageView;
        private PoliciesCounterView _policiesCounterView;
        private SumAssuredAmountCollectionView _amountsView;

        public SumAssuredOverviewView(Context context) : base(context)
        {
            Initialize(context);
        }

        public SumAssuredOverviewView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Horizontal;
            var summaryLayout = new LinearLayout(context) { Orientation = Orientation.Vertical };
            _iconImageView = new ImageViewAsync(context);
            _policiesCounterView = new PoliciesCounterView(context);
            summaryLayout.AddView(_iconImageView);
            summaryLayout.AddView(_policiesCounterView);
            _amountsView = new SumAssuredAmountCollectionView(context);
            AddView(summaryLayout);
            // Width 0 with weight 1 lets the bars take all width the summary column leaves.
            AddView(_amountsView, new LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1));
        }

        /// <summary>
        /// The icon is the one of the category named like the model.
        /// </summary>
        public void SetData(ISumAssuredStatistic model, IEnumerable<ProductCategory> productCategories)
        {
            // The first category whose Name equals the model's Name by string equality;
            // productCategories must not be null. With no match or an empty URL, nothing is loaded
            // and any earlier icon stays.
            var iconUrl = productCategories.FirstOrDefault(category => category.Name == model.Name)?.IconURL;
            if (!string.IsNullOrEmpty(iconUrl))
            {
                ImageService.Instance.LoadUrl(iconUrl).Into(_iconImageView);
            }

            _policiesCounterView.Count = model.NumberOfPolicy;
            // A null SumAssured passes null, which empties the bar row.
            _amountsView.SetAmounts(model.SumAssured?.Select(sumAssured => (sumAssured.Name, sumAssured.Amount)));
        }
    }
}
