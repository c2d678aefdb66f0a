/*
 * Row holder for an IM product category. A click asks its view model to go to agent selection for
 * the bound item, when the view model allows it.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using System;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class IMProductCategoriesViewHolder : ProductCategoriesViewHolder<IMProductCategory, IMProductCategoriesViewModel>
    {
        public IMProductCategoriesViewHolder(View view) : base(view)
        {

        }

        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            ViewModel.NavigateToAgentSelectionScreenIfPossible(_model);
        }
    }
}
