/*
 * Supplies a RecyclerView with rows built from a SmartCollection of concierge and assistance
 * models. Each row inflates item_my_services, and OnBindViewHolder passes the row's model to
 * ConciergeAssistanceViewHolder.UpdateDataModel.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ConciergeAssistanceAdapter : RecyclerView.Adapter
    {
        public INavigator Navigator { get; set; }
        public SmartCollection<ConciergeAndAssistance> Items { get; set; }

        public ConciergeAssistanceAdapter(INavigator navigator)
        {
            Navigator = navigator;
        }

        /// <summary>
        /// A null Items collection reports zero rows, so the adapter can be attached before any
        /// data is assigned.
        /// </summary>
        public override int ItemCount => Items?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var model = Items[position];
            // The cast expects holders created by OnCreateViewHolder below, which always returns
            // this holder type.
            var itemHolder = holder as ConciergeAssistanceViewHolder;
            itemHolder.UpdateDataModel(model);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(
            Resource.Layout.item_my_services, parent, false);

            return new ConciergeAssistanceViewHolder(view);
        }
    }

}
