/*
 * Runs the pay-later screen, where the user enters an amount, chooses a payee agent through an
 * auto-complete box, and pays through Grab. Typing in the payee box asks the view model to search;
 * the view model's suggestion collection feeds the auto-complete adapter, which redraws whenever
 * that collection changes. Picking a suggestion sets the view model's Agent, and a binding on
 * Agent writes the agent name and fee text back into the view. When the screen opens with a
 * preselected agent, the payee box is locked.
 */
using GalaSoft.MvvmLight.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json.Linq;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Droid.Views;
using static Android.Views.View;
using Zalvenia.ElreRio.Core.ViewModels;
using Android.Views;
using Zalvenia.ElreRio.Core.Services;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Models;
using Android.Views.InputMethods;
using Android.Content.Res;
using Android.Provider;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using FFImageLoading.Transformations;
using System.Net.Http;
using String = System.String;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PayLaterFragment : BaseFragmentWithDynamicHeader<CommonHeader, PayLaterViewModel>, ISubTabPage
    {
        CustomAutoCompleteAdapter _autoCompleteAdapter;
        /// <summary>
        /// Each view is looked up once on first access and cached in the matching field below.
        /// </summary>
        public LinearLayout ViewAmount => _viewAmount ?? (_viewAmount = RootView.FindViewById<LinearLayout>(Resource.Id.view_amount));
        public Views.InputFields.CurrencyInputText TvAmount => _tvAmount ?? (_tvAmount = RootView.FindViewById<Views.InputFields.CurrencyInputText>(Resource.Id.tv_amount));
        public ImageView ImgEdit => _imgEdit ?? (_imgEdit = RootView.FindViewById<ImageView>(Resource.Id.img_edit));
        public FFImageLoading.Views.ImageViewAsync IvAvatar => _ivAvatar ?? (_ivAvatar = RootView.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.iv_avatar));
        public TextView TvPartnerName => _tvPartnerName ?? (_tvPartnerName = RootView.FindViewById<TextView>(Resource.Id.tv_partner_name));
        public TextView TvPartnerDescription => _tvPartnerDescription ?? (_tvPartnerDescription = RootView.FindViewById<TextView>(Resource.Id.tv_partner_description));
        public AutoCompleteTextView AtcPayee => _atcPayee ?? (_atcPayee = RootView.FindViewById<AutoCompleteTextView>(Resource.Id.atc_payee));
        public ProgressBar AutoCompleteProgressBar => _autoCompleteProgressBar ?? (_autoCompleteProgressBar = FindViewById<ProgressBar>(Resource.Id.pb_autocomplete));
        public LinearLayout PayWithGrabButton => _payWithGrabButton ?? (_payWithGrabButton = RootView.FindViewById<LinearLayout>(Resource.Id.btn_pay_grab));
        public TextView TvChargeFeeDescription => _tvChargeFeeDescription ?? (_tvChargeFeeDescription = RootView.FindViewById<TextView>(Resource.Id.tv_charge_fee_description));

        private Android.Widget.LinearLayout _viewAmount;
        private Views.InputFields.CurrencyInputText _tvAmount;
        private Android.Widget.ImageView _imgEdit;
        private FFImageLoading.Views.ImageViewAsync _ivAvatar;
        private TextView _tvPartnerName;
        private TextView _tvPartnerDescription;
        private AutoCompleteTextView _atcPayee;
        private ProgressBar _autoCompleteProgressBar;
        private LinearLayout _payWithGrabButton;
        private TextView _tvChargeFeeDescription;

        protected override int LayoutResource => Resource.Layout.fragment_pay_later;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Left Items
            var scanQrItem = ZalveniaHeaderItem.CreateImageButton(Activity, Resource.Drawable.back, this.Navigator.GoBack);
            var leftItems = new List<ZalveniaHeaderItem>()
            {
                scanQrItem,
            };

            HeaderView.SetLeftItems(leftItems);

            // Starts the amount display at zero and the fee description empty until an agent is
            // chosen.
            TvAmount.Text = "SGD 0.00";
            TvChargeFeeDescription.Text = "";
            TvChargeFeeDescription.TextAlignment = TextAlignment.Gravity;

            ViewAmount.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            PayWithGrabButton.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));

            // Called every time the view is created, before the payee adapter is built.
            ViewModel.SendEmailGrabPay();
            _autoCompleteAdapter = new CustomAutoCompleteAdapter(Activity, AtcPayee);
            // The adapter observes this collection, so the results of later searches appear in the
            // drop-down without being set here again.
            _autoCompleteAdapter.DataSource = ViewModel.SuggestedAgents;
            AtcPayee.Adapter = _autoCompleteAdapter;
            // A threshold of 1 opens the drop-down after a single character.
            AtcPayee.Threshold = 1;
            AtcPayee.Background = null;
            AtcPayee.TextAlignment = TextAlignment.Center;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            // An agent passed in as the argument is preselected, and the payee box is disabled
            // with the edit icon hidden so that the choice cannot be changed.
            if (arg != null && arg is AgentActiveBNPL)
            {
                ViewModel.Agent = (arg as AgentActiveBNPL);
                AtcPayee.Enabled = false;
                AtcPayee.TextAlignment = TextAlignment.Center;
                AtcPayee.Gravity = GravityFlags.CenterHorizontal;
                AtcPayee.Background = null;
                ImgEdit.Visibility = ViewStates.Invisible;
            }
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            ViewAmount.Clickable = true;
            ViewAmount.Click += ViewAmount_Click;

            // Touching the amount text runs the same handler as clicking its container, so either
            // one opens the numeric keyboard.
            TvAmount.Touch += ViewAmount_Click;

            PayWithGrabButton.Clickable = true;
            PayWithGrabButton.Click += PayWithGrabButton_Click;

            AtcPayee.AfterTextChanged += AtcPayeeAfterTextChanged;
            AtcPayee.ItemClick += AtcPayeeClick;
            AtcPayee.FocusChange += AtcPayee_FocusChange;
        }

        private void AtcPayeeClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var list = ViewModel.SuggestedAgents;
            // A position beyond the current suggestion list clears the agent instead of indexing
            // out of range, which can happen if the list shrinks while the drop-down is open.
            if (e.Position < list.Count)
            {
                ViewModel.Agent = ViewModel.SuggestedAgents[e.Position];
            }
            else
            {
                ViewModel.Agent = null;
            }
        }

        private void AtcPayee_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            var auto = sender as AutoCompleteTextView;

            // Refocusing a box that already has text reopens the suggestions without requiring
            // another keystroke.
            if (e.HasFocus && auto.Text.Length >=1)
            {
                auto.ShowDropDown();
            }
        }

        private void AtcPayeeAfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            // Every text change triggers a search, including changes written by the Agent binding.
            ViewModel.SearchSuggestionAgents((sender as AutoCompleteTextView).Text);
        }

        void PayWithGrabButton_Click(object sender, EventArgs e)
        {
            var payeeText = this.AtcPayee.Text;
            // If the user edits the text after choosing an agent (say "Club A" becomes "Club AB"),
            // the agent is cleared. The Agent binding then empties the box, but the text captured
            // above is still what gets passed on.
            if(ViewModel.Agent != null && payeeText != ViewModel.Agent.Name)
            {
                ViewModel.Agent = null;
            }
            ViewModel.PayWithGrab(this.TvAmount.Text, payeeText);
        }

        private void SearchClubChange()
        {
            // The progress bar is shown only while the view model reports a search in progress.
            AutoCompleteProgressBar.Visibility = ViewModel.IsSearchClub ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            ViewAmount.Click -= ViewAmount_Click;
            TvAmount.Touch -= ViewAmount_Click;
            PayWithGrabButton.Click -= PayWithGrabButton_Click;
            AtcPayee.AfterTextChanged -= AtcPayeeAfterTextChanged;
            AtcPayee.ItemClick -= AtcPayeeClick;
            AtcPayee.FocusChange -= AtcPayee_FocusChange;
        }

        private void ViewAmount_Click(object sender, EventArgs e)
        {
            TvAmount.RequestFocus();
            // Restricts input to decimal numbers before the soft keyboard opens, so the keyboard
            // shows a numeric layout.
            TvAmount.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            InputMethodManager inputMethodManager = Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            inputMethodManager.ShowSoftInput(TvAmount, ShowFlags.Implicit);
        }

        public void OnLoadData()
        {
        }

        public void OnVisible()
        {
        }


        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.IsSearchClub).WhenSourceChanges(SearchClubChange).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.Agent).WhenSourceChanges(() => {
                if(ViewModel.Agent != null)
                {
                    TvChargeFeeDescription.Text = String.Format(AppResources.ChargeFeeByAgentDescription, ViewModel.Agent.Percentage.ToString());
                    // Writing only when the text differs avoids firing AfterTextChanged, and so a
                    // fresh search, when the box already shows the agent's name.
                    if (AtcPayee.Text != ViewModel.Agent.Name)
                    {
                        AtcPayee.Text = ViewModel.Agent.Name;
                    }
                }
                else
                {
                    // With no agent, both the fee text and the payee box are cleared; this is also
                    // how a stale payee name disappears after PayWithGrabButton_Click clears the
                    // agent.
                    TvChargeFeeDescription.Text = string.Empty;
                    AtcPayee.Text = string.Empty;
                }
            }).AttachTo(_bindings);
        }
    }
}
