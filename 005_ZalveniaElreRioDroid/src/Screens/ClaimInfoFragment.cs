/*
 * Claim summary screen with a header and two sub-tabs, details and comments, each given the claim
 * model. On load the header is filled from the view model, and the edit button is shown unless the
 * claim is rejected. The amount text is bound into the header's progress text. Touching edit runs
 * the edit command with this screen as the parameter. After UpdateScreen flags a change, the next
 * OnResume fetches the claim again, stores it, and forwards it to the adapter's first fragment if
 * that fragment is an IClaimScreen.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using GalaSoft.MvvmLight.Helpers; 
using Zalvenia.ElreRio.Core.ViewModels;
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System;
using System.Collections.Generic;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ClaimInfoFragment: InsuranceItemFragment<InsuranceDetailsHeader, ClaimInfoViewModel>, IClaimScreen
    {
		/// <summary>
		/// Set by UpdateScreen and cleared in OnResume once the refetch has been requested.
		/// </summary>
		private bool _isUpdated;
		private ClaimSubTabViewAdapter _claimAdapter;


		private IEnumerable<SubTabItem> _tabItems;
		/// <summary>
		/// Built on first read and then cached, so both tabs keep the ViewModel.Model set at that
		/// moment. A later refetch replaces the model but does not rebuild these parameters.
		/// </summary>
		protected override IEnumerable<SubTabItem> TabItems
		{
			get
			{
				if (_tabItems == null)
				{
					_tabItems = new List<SubTabItem>
					{
						new SubTabItem
						{
							Title = AppResources.Details,
							ContentType = (int)ScreenKey.ClaimDetails,
							Parameters = new object []{ViewModel.Model},
						},
						new SubTabItem
						{
							Title = AppResources.Comments,
							ContentType = (int)ScreenKey.ClaimComments,
							Parameters = new object[]{ViewModel.Model},
						},
					};
				}
				return _tabItems;
			}
		}

		public ClaimInfoFragment()
		{
		}

		public ClaimInfoFragment(Claim claim)
		{
			ViewModel.Model = claim;
		}

		/// <summary>
		/// Item2 is passed to the base constructor and Item1 becomes the model.
		/// </summary>
		public ClaimInfoFragment(Tuple<Claim, int> data) : base(data.Item2)
		{
			ViewModel.Model = data.Item1;
		}

		protected override void LoadData(object arg)
		{
			base.LoadData(arg);

			HeaderView.AgentNameText = ViewModel.AgentName;
			HeaderView.CompanyNameText = ViewModel.AgentCompany;
			HeaderView.AgentAvatarURL = ViewModel.AgentAvatarUrl;
			HeaderView.ProductNameText = ViewModel.Name;
			HeaderView.IDText = ViewModel.Type;
			HeaderView.IsShowLabelClaim = true;
			HeaderView.IsShowButtonRenewal = false;
			HeaderView.IsShowProgressView = true;
			// A ratio of 1.0 fills the progress view; its text comes from the AmountText binding.
			HeaderView.ProgressRatio = 1.0f;
			HeaderView.ClaimProgess = ViewModel.StatusText;
			HeaderView.ShowEditButton(ViewModel.Status != ClaimStatus.Rejected);
		}

		protected override void RegisterEvents()
		{
			base.RegisterEvents();
			HeaderView.OnBackButtonClicked += OnBackButtonClicked;
            // The avatar handler is assigned rather than added, so UnregisterEvents clears it by
            // setting it to null.
            HeaderView.OnAvatarClicked = () =>
            {
                ViewModel.NavigateToAgentDetailsScreenCommand.Execute(null);
            };
			HeaderView.OnEditButtonTouch += OnEditButtonTouch;
		}

		private void OnEditButtonTouch(object sender, EventArgs e)
		{
			ViewModel.NavigateToClaimEditScreenCommand.Execute(this);
		}

		protected override void UnregisterEvents()
		{
			base.UnregisterEvents();
			HeaderView.OnBackButtonClicked -= OnBackButtonClicked;
			HeaderView.OnEditButtonTouch -= OnEditButtonTouch;
			HeaderView.OnAvatarClicked = null;
		}

		protected virtual void OnBackButtonClicked(object sender, EventArgs e)
		{
			Navigator.GoBack();
		}

		protected override void SetBindings()
		{
			this.SetBinding(() => ViewModel.AmountText)
				.WhenSourceChanges(() =>
				{
					HeaderView.ProgressText = ViewModel.AmountText;
				}).AttachTo(_bindings);
		}

		/// <summary>
		/// Creates the adapter once and reuses it, so OnResume reads fragment 0 from the same
		/// instance.
		/// </summary>
		protected override SubTabViewAdapter GetSubTabViewAdapter(FragmentManager fragmentManager)
		{
			if (_claimAdapter == null)
			{
				_claimAdapter = new ClaimSubTabViewAdapter(fragmentManager);
			}

			return _claimAdapter;
		}

		public void UpdateScreen(Claim claim)
		{
			_isUpdated = true;
		}

		public override void OnResume()
		{
			base.OnResume();
			if (_isUpdated)
			{
				// The as-cast gives null for a fragment that does not implement IClaimScreen, and
				// the ?. then skips the update.
				ViewModel.GetClaim(ViewModel.Model.ClaimId, (responsedClaim) =>
				{
					ViewModel.Model = responsedClaim;
					var screen = _claimAdapter.GetFragment(0) as IClaimScreen;
					screen?.UpdateScreen(responsedClaim);
				});
				// The flag is cleared after GetClaim returns, not inside its callback.
				_isUpdated = false;
			};
		}

        /// <summary>
        /// When disposing, only the adapter reference is dropped before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _claimAdapter = null;
            }
            base.Dispose(disposing);
        }
    }
}
