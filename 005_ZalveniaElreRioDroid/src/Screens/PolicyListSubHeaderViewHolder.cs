/*
 * Holds one section header row of the policy list and shows the group title passed in.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
	public class PolicyListSubHeaderViewHolder : BaseViewHolder<GroupSections<Policy>>
	{
		AppCompatTextView _productNameTextView;
		/// <summary>
		/// Looked up on first use and cached, so a recycled header searches its view only once.
		/// </summary>
		AppCompatTextView ProductNameTextView => _productNameTextView ?? (_productNameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.txtSubHeader));

		public PolicyListSubHeaderViewHolder(View itemView) : base(itemView)
		{
		}

		public void UpdateData(string productName)
		{
			ProductNameTextView.Text = productName;
		}
	}
}
