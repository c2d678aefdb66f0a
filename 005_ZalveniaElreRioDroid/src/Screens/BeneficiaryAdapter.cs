/*
 * Feeds a RecyclerView whose first row receives the whole beneficiary list. Each later row shows
 * one beneficiary that has product category statistics. Both kinds of row use the same cell layout
 * and BeneficiaryViewHolder; the row position decides which update method is called.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using System;
using Zalvenia.ElreRio.Droid.Helper;
using Dorveza.Core.Helpers;
using Microsoft.AppCenter.Crashes;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class BeneficiaryAdapter : RecyclerView.Adapter
    {

        private List<DashboardBeneficiary> _dashboardBeneficiaries;
        /// <summary>
        /// A lazy filter over the list: it is re-run on each Count and ElementAt, so later changes
        /// to the list show without reassignment.
        /// </summary>
        public IEnumerable<DashboardBeneficiary> DisplayedBeneficiaries { get; private set; }


        public List<DashboardBeneficiary> DashboardBeneficiaries
        {
            get
            {
                return _dashboardBeneficiaries;
            }
            set
            {
                _dashboardBeneficiaries = value;
                if (_dashboardBeneficiaries != null)
                    DisplayedBeneficiaries = _dashboardBeneficiaries.Where(arg => arg.ProductCategoryStatistics != null && arg.ProductCategoryStatistics.Count > 0);
            }
        }


        /// <summary>
        /// + binds tighter than ??, so a null DisplayedBeneficiaries gives 1 + null, which is null,
        /// and so 0 rows; three displayed beneficiaries give 4 rows.
        /// </summary>
        public override int ItemCount => 1 + DisplayedBeneficiaries?.Count() ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemHolder = holder as BeneficiaryViewHolder;
            if (position == 0)
            {
                itemHolder.UpdateData(DashboardBeneficiaries);
            }
            else
            {
                // Positions are shifted by one for the leading row, so position 1 shows the first
                // displayed beneficiary.
                itemHolder.UpdateBeneficary(DisplayedBeneficiaries.ElementAt(position - 1));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_beneficiary, parent, false);
            var viewHolder = new BeneficiaryViewHolder(view);
            return viewHolder;

        }
    }
}
