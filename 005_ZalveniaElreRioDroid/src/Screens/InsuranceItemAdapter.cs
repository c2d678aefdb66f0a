/*
 * Turns a sequence of QA items into views: each position's item goes to a replaceable factory,
 * which may return null for question types it does not handle.
 */
using System;
using System.Linq;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views.DynamicItemsView;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class InsuranceItemAdapter : Adapter<QA>
    {
        /// <summary>
        /// The count is zero when no items have been set.
        /// </summary>
        public override int Count => Items?.Count() ?? 0;

        public IInsuranceItemFactory ItemViewFactory { get; set; } = new InsuranceItemFactory();

        public override View GetItemView(int position)
        {
            var item = Items.ElementAt(position);

            return ItemViewFactory?.GetDetailsView(item);
        }
    }
}
