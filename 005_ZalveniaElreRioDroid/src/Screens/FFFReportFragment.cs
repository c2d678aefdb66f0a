/*
 * Lets the user pick agents and generate the FFF report for them. Each time the fragment resumes,
 * the view model fetches the agents, and a binding passes any non-null list to the agent view.
 * That view's OK event hands the selected agent ids to GenerateFFFReport. The header carries a
 * back button and a fixed title.
 */
using FFImageLoading;
using GalaSoft.MvvmLight.Helpers;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Core.ViewModels;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class FFFReportFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, FFFReportViewModel>
    {
        protected override int LayoutResource => Resource.Layout.frm_ffg_report;

        private FFFReportAgentsView _reportView;
        /// <summary>
        /// Looked up lazily through FindViewById rather than RootView, and cached after the first
        /// non-null result.
        /// </summary>
        public FFFReportAgentsView ReportView => _reportView ?? (_reportView = FindViewById<FFFReportAgentsView>(Resource.Id.fffReportAgentsView));

        public FFFReportFragment()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            InitControls();
        }

        /// <summary>
        /// A null Agents value is skipped, so the view keeps the agents it last showed.
        /// </summary>
        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding(() => ViewModel.Agents)
                .WhenSourceChanges(() =>
                {
                    if (ViewModel.Agents != null)
                    {
                        ReportView.Agents = ViewModel.Agents;
                    }
                }));
        }

        /// <summary>
        /// Agents are requested on every resume, not just once, so the list is fetched again after
        /// returning from another screen.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            ViewModel.GetAgents();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            ReportView.OnOkButtonClicked += ReportView_OnOkButtonClicked;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            ReportView.OnOkButtonClicked -= ReportView_OnOkButtonClicked;
        }

        /// <summary>
        /// The selected ids are copied into a new list with ToList before being passed on.
        /// </summary>
        private void ReportView_OnOkButtonClicked()
        {
            var selectedIds = ReportView.SelectedAgentIds;

            // Generate
            ViewModel.GenerateFFFReport(selectedIds.ToList());
        }

        /// <summary>
        /// The back button, built with the application context, returns through Navigator.GoBack.
        /// </summary>
        private void InitControls()
        {
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.btn_back_header, () =>
                {
                    Navigator.GoBack();
                })
            });
            HeaderView.Title = "Which agents from?";
        }
    }
}
