/*
 * Fills one chart legend row with a product category name, its policy count and a color swatch,
 * looking each view up once and caching it.
 */
using System;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PortfolioLegendViewHolder : RecyclerView.ViewHolder
    {
        public PortfolioLegendViewHolder(View view) : base(view) { }

        private AppCompatTextView _tvName;
        private AppCompatTextView _tvPremium;
        private Android.Views.View _view;

        private Android.Views.View LegendView => _view ?? (_view = ItemView.FindViewById<View>(Resource.Id.legendview));

        private AppCompatTextView Name
            => _tvName ?? (_tvName = ItemView.FindViewById<AppCompatTextView>(Resource.Id.legendName));

        private AppCompatTextView Premium
            => _tvPremium ?? (_tvPremium = ItemView.FindViewById<AppCompatTextView>(Resource.Id.legendPremium));

        public void UpdateData(DashboardProductSummary productSummary, Color color)
        {
            // A null summary leaves the row as it was.
            if (productSummary != null)
            {
                // The insurance word from the app resources is cut from the category name together
                // with its leading space; if that resource reads "Insurance", then "Motor
                // Insurance" becomes "Motor".
                Name.Text = productSummary.ProductCategory.Replace(" " + AppResources.Insurance, "");
                Premium.Text = $"{productSummary.NumberOfPolicy}";
                LegendView.SetBackgroundColor(color);
            }
        }
    }
}
