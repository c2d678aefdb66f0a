/*
 * Screen where the user picks an agent for the chosen IM product category and confirms with OK.
 * The agents given to the constructor fill the selection adapter when the view is created. On OK
 * the selected user id is matched to one of those agents, and its AgentId goes to
 * GoToInsuranceMarket. Subviews are found on first access and cached.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest.SelectionView;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class IMAgentSelectionFragment : BaseFragmentWithDynamicHeader<Views.Headers.TitleCommonHeader, IMAgentSelectionViewModel>
    {
        /// <summary>
        /// Created with the fragment and kept for its whole life, so its selection survives a view
        /// rebuild within the same instance.
        /// </summary>
        private readonly IMAgentSelectionAdapter _adapter = new IMAgentSelectionAdapter();
        /// <summary>
        /// Set only by the two-argument constructor. After the parameterless one it stays null, the
        /// adapter gets null items and OK sends a null agent id.
        /// </summary>
        private IEnumerable<Agent> _agents;
        private SectionView _sectionView;
        private SelectionAgentView _selectAgentView;
        private AppCompatButton _okButton;

        protected override int LayoutResource => Resource.Layout.view_im_agent_selection;

        public IMAgentSelectionFragment()
        {

        }

        public IMAgentSelectionFragment(IMProductCategory selectedProductCategory, IEnumerable<Agent> agents)
        {
            ViewModel.SelectedProductCategory = selectedProductCategory;

            _agents = agents;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitViews(inflater.Context);
        }

        private void InitViews(Context context)
        {
            OkButton.Text = AppResources.ButtonOK;
            _adapter.Items = _agents;

            SelectAgentView.SetAdapter(_adapter);

            HeaderView.Title = AppResources.QuickBuy;
            SectionView.Title = AppResources.QuickBuyAgentSelectionTitle;

            // The back arrow calls Navigator.GoBack directly, without going through the view
            // model.
            var backButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.ic_arrow_back_outline_gray, Navigator.GoBack, null);
            var leftItems = new List<ZalveniaHeaderItem>() { backButton };
            HeaderView.SetLeftItems(leftItems);
        }

        protected override void SetBindings()
        {
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            // Attached in RegisterEvents and detached in UnregisterEvents with the same method, so
            // repeated pairs don't stack handlers.
            OkButton.Click += OnOkButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            OkButton.Click -= OnOkButtonClick;
        }

        private void OnOkButtonClick(object sender, EventArgs e)
        {
            // SingleOrDefault yields the default id when nothing is selected and throws when more
            // than one id is selected.
            var selectedAgentUserId = _adapter.SelectedAgentUserIds.SingleOrDefault();
            // The null-conditional chain gives a null agentId when _agents is null or no agent
            // matches. Two agents with the same UserId make SingleOrDefault throw.
            var agentId = _agents?.SingleOrDefault(x => x.UserId == selectedAgentUserId)?.AgentId;

            ViewModel.GoToInsuranceMarket(agentId);
        }

        protected SectionView SectionView
        {
            // FindViewById runs on the first access and the result is cached, so the view must be
            // inflated before any of these properties is read.
            get => _sectionView ?? (_sectionView = FindViewById<SectionView>(Resource.Id.view_section));
        }

        protected SelectionAgentView SelectAgentView
        {
            get => _selectAgentView ?? (_selectAgentView = FindViewById<SelectionAgentView>(Resource.Id.view_select_agent));
        }

        protected AppCompatButton OkButton
        {
            get => _okButton ?? (_okButton = FindViewById<AppCompatButton>(Resource.Id.button_ok));
        }
    }
}
