/*
 * Drives the big investment plan screen, keeping six sliders and a save button in step with a
 * KYCMyBigInvestmentPlanViewModel. OnCreatedView fills in each slider's title and maximum from the
 * view model, and LoadData then pushes the view model's current values into the sliders. When the
 * user drags a slider, one shared handler writes the new value back to the matching view model
 * property. Bindings carry the view model's display texts and warning flags back into the sliders
 * and the monthly amount text. RegisterEvents and UnregisterEvents must attach and detach the same
 * handlers as a pair.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class KYCMyBigInvestmentPlanFragment : KYCMyNeedsFragment<CommonHeader, KYCMyBigInvestmentPlanViewModel>
    {
        private AppCompatTextView _titleTextView;
        private AppCompatButton _saveButton;
        private AppCompatTextView _everyMonthSavedAmountTextView;
        private Slider _inflationRateSlider;
        private Slider _investmentRateSlider;
        private Slider _financeSpecialProjectSlider;
        private Slider _financeSlider;
        private Slider _curentSavingSlider;
        private Slider _startFinanceSlider;

        /// <summary>
        /// Each view property looks its widget up once and caches it in the backing field above. If
        /// the lookup returns null, the ?? makes the next access try again.
        /// </summary>
        private AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.title_text_view));

        private AppCompatButton SaveButton => _saveButton ?? (_saveButton = FindViewById<AppCompatButton>(Resource.Id.save_button));

        private AppCompatTextView EveryMonthSavedAmountTextView => _everyMonthSavedAmountTextView ?? (_everyMonthSavedAmountTextView = FindViewById<AppCompatTextView>(Resource.Id.every_month_toggle_text_view));

        private Slider InflationRateSlider => _inflationRateSlider ?? (_inflationRateSlider = FindViewById<Slider>(Resource.Id.inflation_rate_slider));

        private Slider InvestmentRateSlider => _investmentRateSlider ?? (_investmentRateSlider = FindViewById<Slider>(Resource.Id.investment_rate_slider));

        private Slider FinanceSpecialProjectSlider => _financeSpecialProjectSlider ?? (_financeSpecialProjectSlider = FindViewById<Slider>(Resource.Id.finance_special_project_slider));

        private Slider FinanceSlider => _financeSlider ?? (_financeSlider = FindViewById<Slider>(Resource.Id.finance_slider));

        private Slider CurrentSavingSlider => _curentSavingSlider ?? (_curentSavingSlider = FindViewById<Slider>(Resource.Id.current_saving_slider));

        private Slider StartFinanceSlider => _startFinanceSlider ?? (_startFinanceSlider = FindViewById<Slider>(Resource.Id.start_finance_slider));

        protected override int LayoutResource => Resource.Layout.fragment_big_investment_plan;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            TitleTextView.Text = ViewModel.Title;

            // The duration slider's range runs from the view model's MaximumFinanceDuration. Of
            // all six sliders, only FinanceSlider sets its calculator to Visible.
            FinanceSpecialProjectSlider.Title = ViewModel.FinanceSpecialProjectDurationTitle;
            FinanceSpecialProjectSlider.ProgressMaxValue = ViewModel.MaximumFinanceDuration;
            FinanceSpecialProjectSlider.CalculatorVisibility = ViewStates.Invisible;

            FinanceSlider.Title = ViewModel.FinanceTitle;
            // FinanceSlider and CurrentSavingSlider share MaximumAmount as their upper bound. The
            // two rate sliders share MaximumPercent instead.
            FinanceSlider.ProgressMaxValue = ViewModel.MaximumAmount;
            FinanceSlider.CalculatorVisibility = ViewStates.Visible;

            CurrentSavingSlider.Title = ViewModel.CurrentSavingTitle;
            CurrentSavingSlider.ProgressMaxValue = ViewModel.MaximumAmount;
            CurrentSavingSlider.CalculatorVisibility = ViewStates.Invisible;
            // This slider is disabled, so the user cannot drag it. Its position comes only from
            // InitCurrentValue, and its right-hand text comes from the DisplayedCurrentSaving
            // binding.
            CurrentSavingSlider.Enabled = false;
            
            StartFinanceSlider.Title = ViewModel.StartFinancingFromNowTitle;
            StartFinanceSlider.ProgressMaxValue = ViewModel.MaximumYearsFromNow;
            StartFinanceSlider.CalculatorVisibility = ViewStates.Invisible;

            InflationRateSlider.Title = ViewModel.InflationRateTitle;
            InflationRateSlider.ProgressMaxValue = ViewModel.MaximumPercent;
            InflationRateSlider.CalculatorVisibility = ViewStates.Invisible;

            InvestmentRateSlider.Title = ViewModel.InvestmentRateTitle;
            InvestmentRateSlider.ProgressMaxValue = ViewModel.MaximumPercent;
            InvestmentRateSlider.CalculatorVisibility = ViewStates.Invisible;

            SaveButton.Text = ViewModel.SaveButtonTitle;

            // Puts a back-arrow image button in the header's left slot, and tapping it calls
            // Navigator.GoBack. The list replaces the left items with this single button.
            ZalveniaHeaderItem backButtonItem = ZalveniaHeaderItem.CreateImageButton(inflater.Context, Resource.Drawable.ic_arrow_back, Navigator.GoBack);
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem> {backButtonItem});
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            // Runs after base.LoadData, so the sliders take whatever view model values exist once
            // the base load has finished.
            InitCurrentValue();
        }

        /// <summary>
        /// A one-time copy of the six raw values from the view model into the sliders. None of
        /// these values is bound, so a later change in the view model will not move a slider unless
        /// this method runs again.
        /// </summary>
        private void InitCurrentValue()
        {
            FinanceSpecialProjectSlider.ProgressCurrentValue = ViewModel.FinanceSpecialProjectDuration;
            FinanceSlider.ProgressCurrentValue = ViewModel.Finance;
            CurrentSavingSlider.ProgressCurrentValue = ViewModel.CurrentSavings;
            StartFinanceSlider.ProgressCurrentValue = ViewModel.StartFinancingFromNow;
            InvestmentRateSlider.ProgressCurrentValue = ViewModel.InvestmentRates;
            InflationRateSlider.ProgressCurrentValue = ViewModel.InflationRates;
        }

        /// <summary>
        /// Every slider feeds the same handler, which tells them apart by the sender. If you add a
        /// slider here, also add it to UnregisterEvents and to a branch in
        /// OnSliderOnCurrentValueChanged.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            FinanceSpecialProjectSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            FinanceSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            CurrentSavingSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            StartFinanceSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            InvestmentRateSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            InflationRateSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            SaveButton.Click += OnSaveButtonClick;
        }

        /// <summary>
        /// Removes exactly the handlers added in RegisterEvents. If one is missed, a later
        /// RegisterEvents adds it a second time and it fires twice per change.
        /// </summary>
        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            FinanceSpecialProjectSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            FinanceSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            CurrentSavingSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            StartFinanceSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            InvestmentRateSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            InflationRateSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            SaveButton.Click -= OnSaveButtonClick;
        }

        private void OnSaveButtonClick(object sender, System.EventArgs e)
        {
            // The save logic lives entirely in the view model. The fragment only passes on the
            // click.
            ViewModel.SaveBugInvestmentPlan();
        }

        /// <summary>
        /// Finds the slider that raised the event by comparing the sender's hash code with each
        /// slider's hash code, and writes e.Progress to that slider's view model property. Only the
        /// first match is applied, and a sender that matches none of them is ignored. For example,
        /// dragging the investment rate slider to 5 matches InvestmentRateSlider and sets
        /// ViewModel.InvestmentRates to 5.
        /// </summary>
        private void OnSliderOnCurrentValueChanged(object sender, Slider.ProgressChangedEventArgs e)
        {
            int senderCode = sender.GetHashCode();

            if (senderCode == FinanceSpecialProjectSlider.GetHashCode())
            {
                ViewModel.FinanceSpecialProjectDuration = e.Progress;
            }
            else if (senderCode == FinanceSlider.GetHashCode())
            {
                ViewModel.Finance = e.Progress;
            }
            else if (senderCode == CurrentSavingSlider.GetHashCode())
            {
                ViewModel.CurrentSavings = e.Progress;
            }
            else if (senderCode == StartFinanceSlider.GetHashCode())
            {
                ViewModel.StartFinancingFromNow = e.Progress;
            }
            else if (senderCode == InvestmentRateSlider.GetHashCode())
            {
                ViewModel.InvestmentRates = e.Progress;
            }
            else if (senderCode == InflationRateSlider.GetHashCode())
            {
                ViewModel.InflationRates = e.Progress;
            }
        }

        /// <summary>
        /// Each binding watches one view model property and copies its new value into a widget when
        /// it changes, so data flows one way, from view model to view. Each binding is added to
        /// _bindings.
        /// </summary>
        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.DisplayedFinanceSpecialProjectDuration)
                .WhenSourceChanges(() =>
                {
                    FinanceSpecialProjectSlider.RightText = ViewModel.DisplayedFinanceSpecialProjectDuration;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedFinance)
                .WhenSourceChanges(() =>
                {
                    FinanceSlider.RightText = ViewModel.DisplayedFinance;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedCurrentSaving)
                .WhenSourceChanges(() =>
                {
                    CurrentSavingSlider.RightText = ViewModel.DisplayedCurrentSaving;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedStartFinancingFromNow)
                .WhenSourceChanges(() =>
                {
                    StartFinanceSlider.RightText = ViewModel.DisplayedStartFinancingFromNow;
                })
                .AttachTo(_bindings);

            // The monthly saved amount has no slider of its own. It is shown in a separate text
            // view and changes only when the view model recalculates it.
            this.SetBinding(() => ViewModel.DisplayedEveryMonthSavedAmount)
                .WhenSourceChanges(() =>
                {
                    EveryMonthSavedAmountTextView.Text = ViewModel.DisplayedEveryMonthSavedAmount;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedInvestmentRates)
                .WhenSourceChanges(() =>
                {
                    InvestmentRateSlider.RightText = ViewModel.DisplayedInvestmentRates;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedInflationRates)
                .WhenSourceChanges(() =>
                {
                    InflationRateSlider.RightText = ViewModel.DisplayedInflationRates;
                })
                .AttachTo(_bindings);

            // Only four sliders have a warning flag bound here. The inflation and investment rate
            // sliders never have their warning icon set by this class.
            this.SetBinding(() => ViewModel.FinanceSpecialProjectDurationWarning)
                .WhenSourceChanges(() =>
                {
                    FinanceSpecialProjectSlider.WarningIconVisible = ViewModel.FinanceSpecialProjectDurationWarning;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.FinanceAmountWarning)
                .WhenSourceChanges(() =>
                {
                    FinanceSlider.WarningIconVisible = ViewModel.FinanceAmountWarning;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.CurrentSavingAmountWarning)
                .WhenSourceChanges(() =>
                {
                    CurrentSavingSlider.WarningIconVisible = ViewModel.CurrentSavingAmountWarning;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.StartFinanceYearWarning)
                .WhenSourceChanges(() =>
                {
                    StartFinanceSlider.WarningIconVisible = ViewModel.StartFinanceYearWarning;
                })
                .AttachTo(_bindings);
        }
    }
}
