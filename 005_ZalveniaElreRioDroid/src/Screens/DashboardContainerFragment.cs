/*
 * Shows the dashboard as a child fragment under a common header with a back button and a
 * notification bell, and the child runs OnLoadData after each base load.
 */
using System;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
	internal class DashboardContainerFragment : BaseFragmentWithDynamicHeader<CommonHeader>
	{
		protected override int LayoutResource => Resource.Layout.fragment_dashboard_container;

		protected override void OnCreatedView(Android.Views.LayoutInflater inflater)
		{
			base.OnCreatedView(inflater);
			var fragment = new DashboardFragment();
			ChildFragmentManager.BeginTransaction().Replace(Resource.Id.dashboardFragmentContainer, fragment).Commit();

			HeaderView.AddBackButton(Navigator);
            HeaderView.IsAddNotificationBell = true;
        }

		class DashboardFragment : MyDashboardFragment
		{
			protected override void LoadData(object arg)
			{
				base.LoadData(arg);

				OnLoadData();
			}
		}
	}
}
