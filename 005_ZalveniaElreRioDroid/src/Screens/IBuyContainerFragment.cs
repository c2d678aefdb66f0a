/*
 * Puts the version 3 product categories fragment inside a header titled "I Buy" that has a back
 * button and a notification bell.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class IBuyContainerFragment : BaseFragmentWithDynamicHeader<TitleCommonHeader>
	{
		protected override int LayoutResource => Resource.Layout.fragment_iBuy_quote_container;

		protected override void OnCreatedView(LayoutInflater inflater)
		{
			base.OnCreatedView(inflater);

			HeaderView.AddBackButton(Navigator);
			HeaderView.TitleTextView.Text = "I Buy";
            HeaderView.IsAddNotificationBell = true;

			var fragment = new IBuyProductCategoriesFragmentV3();
			// Replace swaps out any fragment already in the container instead of stacking another
			// one.
			ChildFragmentManager.BeginTransaction().Replace(Resource.Id.iBuyQuoteFragmentContainer, fragment).Commit();
		}
	}
}
