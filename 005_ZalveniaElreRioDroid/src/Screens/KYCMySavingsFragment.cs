/*
 * Runs an Android savings screen with eight sliders. Each slider move is written into a
 * KYCMySavingsViewModel property, and the view model's formatted texts, dynamic titles and warning
 * flags are copied back onto the widgets through MVVM Light bindings. Views are found by resource
 * id on first use and cached in backing fields. The overrides split the work: OnCreatedView sets
 * static titles, maxima and the header back button; LoadData moves the current values onto the
 * sliders; RegisterEvents and UnregisterEvents attach and detach the handlers; SetBindings
 * registers the view model to widget updates. The save button hands off to the view model's
 * SaveSavings.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// The generic arguments fix the header type to CommonHeader and the view model to
    /// KYCMySavingsViewModel, so ViewModel and HeaderView below are typed by them.
    /// </summary>
    internal class KYCMySavingsFragment: KYCMyNeedsFragment<CommonHeader, KYCMySavingsViewModel>
    {
        /// <summary>
        /// Backing fields for the lazily found views; each stays null until its property below is
        /// first read.
        /// </summary>
        private Slider _yearlyIncomeSlider;

        private Slider _percentOfYearlyIncomeSlider;

        private Slider _currentSavingSlider;

        private Slider _otherSavingSlider;

        private Slider _savingDurationSlider;

        private Slider _monthlyIncomeSlider;

        private Slider _investmentRateSlider;

        private Slider _inflationRateSlider;

        private AppCompatTextView _savedAmountTextView;

        private AppCompatTextView _titleTextView;

        private AppCompatButton _saveButton;

        /// <summary>
        /// The first read calls FindViewById and stores the result, and later reads return the
        /// cached view. If the lookup yields null, nothing is cached, so the next read searches
        /// again.
        /// </summary>
        private Slider YearlyIncomeSlider => _yearlyIncomeSlider ?? (_yearlyIncomeSlider = FindViewById<Slider>(Resource.Id.yearlyIncomeSlider));

        private Slider PercentOfYearlyIncomeSlider => _percentOfYearlyIncomeSlider ?? (_percentOfYearlyIncomeSlider = FindViewById<Slider>(Resource.Id.percentOfYearlyIncomeSlider));

        private Slider CurrentSavingSlider => _currentSavingSlider ?? (_currentSavingSlider = FindViewById<Slider>(Resource.Id.currentSavingSlider));

        private Slider OtherSavingSlider => _otherSavingSlider ?? (_otherSavingSlider = FindViewById<Slider>(Resource.Id.otherSavingSlider));

        private Slider SavingDurationSlider => _savingDurationSlider ?? (_savingDurationSlider = FindViewById<Slider>(Resource.Id.savingDurationSlider));

        private Slider MonthlyIncomeSlider => _monthlyIncomeSlider ?? (_monthlyIncomeSlider = FindViewById<Slider>(Resource.Id.monthlyIncomeSlider));

        private Slider InvestmentRateSlider => _investmentRateSlider ?? (_investmentRateSlider = FindViewById<Slider>(Resource.Id.investmentRateSlider));

        private Slider InflationRateSlider => _inflationRateSlider ?? (_inflationRateSlider = FindViewById<Slider>(Resource.Id.inflationRateSlider));

        private AppCompatTextView SavedAmountTextView => _savedAmountTextView ?? (_savedAmountTextView = FindViewById<AppCompatTextView>(Resource.Id.savedAmountTextView));

        private AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.titleTextView));

        private AppCompatButton SaveButton => _saveButton ?? (_saveButton = FindViewById<AppCompatButton>(Resource.Id.saveButton));

        /// <summary>
        /// The layout resource is handed to the base class through this override.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.KYCMySavingsFragment;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            // Runs after the base call; InitViews needs the inflater's context to build the header
            // back button.
            InitViews(inflater.Context);
        }

        private void InitViews(Context context)
        {
            TitleTextView.Text = ViewModel.Title;

            YearlyIncomeSlider.Title = ViewModel.YearlyIncomeTitle;
            // Current savings and other savings reuse MaximumYearlyIncome as their ceiling, so all
            // three money sliders share one range.
            YearlyIncomeSlider.ProgressMaxValue = ViewModel.MaximumYearlyIncome;
            CurrentSavingSlider.Title = ViewModel.CurrentSavingsTitle;
            CurrentSavingSlider.ProgressMaxValue = ViewModel.MaximumYearlyIncome;
            OtherSavingSlider.Title = ViewModel.OtherSavingsTitle;
            OtherSavingSlider.ProgressMaxValue = ViewModel.MaximumYearlyIncome;

            // PercentOfYearlyIncomeSlider and MonthlyIncomeSlider get no static title here; their
            // titles come from bindings in SetBindings. PercentOfYearlyIncomeSlider also gets no
            // maximum here.
            SavingDurationSlider.Title = ViewModel.SavingDurationTitle;

            SavingDurationSlider.ProgressMaxValue = ViewModel.MaximumIncomeDuration;
            // The monthly income slider takes its range from MaximumIncomeDuration, the same
            // maximum as the saving duration slider.
            MonthlyIncomeSlider.ProgressMaxValue = ViewModel.MaximumIncomeDuration;

            InvestmentRateSlider.Title = ViewModel.InvesmentRateTitle;
            InvestmentRateSlider.ProgressMaxValue = ViewModel.MaximumRate;
            InflationRateSlider.Title = ViewModel.InflationRateTitle;
            InflationRateSlider.ProgressMaxValue = ViewModel.MaximumRate;

            SaveButton.Text = ViewModel.SaveButtonTitle;
            SaveButton.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));

            // Only the three money sliders show the calculator. The other five use Invisible
            // rather than Gone, so they still occupy their layout space.
            YearlyIncomeSlider.CalculatorVisibility = ViewStates.Visible;
            CurrentSavingSlider.CalculatorVisibility = ViewStates.Visible;
            OtherSavingSlider.CalculatorVisibility = ViewStates.Visible;
            PercentOfYearlyIncomeSlider.CalculatorVisibility =  ViewStates.Invisible;
            SavingDurationSlider.CalculatorVisibility = ViewStates.Invisible;
            MonthlyIncomeSlider.CalculatorVisibility = ViewStates.Invisible;
            InvestmentRateSlider.CalculatorVisibility = ViewStates.Invisible;
            InflationRateSlider.CalculatorVisibility = ViewStates.Invisible;

            // The back image button calls Navigator.GoBack when tapped.
            var request1 = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.Back, Navigator.GoBack);

            var leftItemsList = new List<ZalveniaHeaderItem>
            {
                request1,
            };
            // The header's left side is given a list holding this single back item.
            HeaderView.SetLeftItems(leftItemsList);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            // Runs after the base load, so slider positions are set from the view model values
            // present at that point.
            InitCurrentValue();
        }

        private void InitCurrentValue()
        {
            // Copies view model values onto the slider positions, the reverse direction of
            // OnSliderValueChanged.
            YearlyIncomeSlider.ProgressCurrentValue = ViewModel.YearlyIncome;
            PercentOfYearlyIncomeSlider.ProgressCurrentValue = ViewModel.PercentOfYearlyIncome;
            CurrentSavingSlider.ProgressCurrentValue = ViewModel.CurrentSaving;
            OtherSavingSlider.ProgressCurrentValue = ViewModel.OtherSavings;
            SavingDurationSlider.ProgressCurrentValue = ViewModel.SavingDuration;
            InvestmentRateSlider.ProgressCurrentValue = ViewModel.InvestmentRate;
            InflationRateSlider.ProgressCurrentValue = ViewModel.InflationRate;
            MonthlyIncomeSlider.ProgressCurrentValue = ViewModel.MonthlyIncomeDuration;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            // All eight sliders share one handler, which works out from the sender which view
            // model property to update.
            YearlyIncomeSlider.OnCurrentValueChanged += OnSliderValueChanged;
            PercentOfYearlyIncomeSlider.OnCurrentValueChanged += OnSliderValueChanged;
            CurrentSavingSlider.OnCurrentValueChanged += OnSliderValueChanged;
            OtherSavingSlider.OnCurrentValueChanged += OnSliderValueChanged;
            SavingDurationSlider.OnCurrentValueChanged += OnSliderValueChanged;
            MonthlyIncomeSlider.OnCurrentValueChanged += OnSliderValueChanged;
            InvestmentRateSlider.OnCurrentValueChanged += OnSliderValueChanged;
            InflationRateSlider.OnCurrentValueChanged += OnSliderValueChanged;

            // The save button is wired here and unwired in UnregisterEvents.
            SaveButton.Click += OnSaveButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            // Each -= removes one matching subscription. Register and unregister calls must stay
            // paired: after two RegisterEvents calls, a single UnregisterEvents still leaves one
            // handler attached.
            YearlyIncomeSlider.OnCurrentValueChanged -= OnSliderValueChanged;
            PercentOfYearlyIncomeSlider.OnCurrentValueChanged -= OnSliderValueChanged;
            CurrentSavingSlider.OnCurrentValueChanged -= OnSliderValueChanged;
            OtherSavingSlider.OnCurrentValueChanged -= OnSliderValueChanged;
            SavingDurationSlider.OnCurrentValueChanged -= OnSliderValueChanged;
            MonthlyIncomeSlider.OnCurrentValueChanged -= OnSliderValueChanged;
            InvestmentRateSlider.OnCurrentValueChanged -= OnSliderValueChanged;
            InflationRateSlider.OnCurrentValueChanged -= OnSliderValueChanged;

            SaveButton.Click -= OnSaveButtonClick;
        }

        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            // Saving is delegated entirely to the view model; this screen does no validation of
            // its own before the call.
            ViewModel.SaveSavings();
        }

        private void OnSliderValueChanged(object sender, Slider.ProgressChangedEventArgs e)
        {
            // The sender is matched by comparing hash codes against each slider in a fixed order.
            // The first match writes e.Progress to its property and returns; a sender that matches
            // none changes nothing. For example, a move of the inflation slider is compared with
            // seven sliders before InflationRate is assigned.
            var senderHashCode = sender.GetHashCode();
            if (senderHashCode == YearlyIncomeSlider.GetHashCode())
            {
                ViewModel.YearlyIncome = e.Progress;
                return;
            }
            if (senderHashCode == PercentOfYearlyIncomeSlider.GetHashCode())
            {
                ViewModel.PercentOfYearlyIncome = e.Progress;
                return;
            }
            if (senderHashCode == CurrentSavingSlider.GetHashCode())
            {
                ViewModel.CurrentSaving = e.Progress;
                return;
            }
            if (senderHashCode == OtherSavingSlider.GetHashCode())
            {
                ViewModel.OtherSavings = e.Progress;
                return;
            }
            if (senderHashCode == SavingDurationSlider.GetHashCode())
            {
                ViewModel.SavingDuration = e.Progress;
                return;
            }
            if (senderHashCode == MonthlyIncomeSlider.GetHashCode())
            {
                ViewModel.MonthlyIncomeDuration = e.Progress;
                return;
            }
            if (senderHashCode == InvestmentRateSlider.GetHashCode())
            {
                ViewModel.InvestmentRate = e.Progress;
                return;
            }
            if (senderHashCode == InflationRateSlider.GetHashCode())
            {
                ViewModel.InflationRate = e.Progress;
                return;
            }
        }

        protected override void SetBindings()
        {
            // Each binding watches one view model property and, when it changes, copies it to a
            // widget. AttachTo(_bindings) keeps a reference to the binding so it stays alive for
            // the fragment's lifetime.
            this.SetBinding(() => ViewModel.DisplayedYearlyIncome).WhenSourceChanges(() =>
            {
                YearlyIncomeSlider.RightText = ViewModel.DisplayedYearlyIncome;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedSavedYearlyIncome).WhenSourceChanges(() =>
            {
                PercentOfYearlyIncomeSlider.RightText = ViewModel.DisplayedSavedYearlyIncome;
            }).AttachTo(_bindings);

            // The percent slider's title is a view model value, so its caption can change along
            // with its value text.
            this.SetBinding(() => ViewModel.DisplayedSavedYearlyIncomeTitle).WhenSourceChanges(() =>
            {
                PercentOfYearlyIncomeSlider.Title = ViewModel.DisplayedSavedYearlyIncomeTitle;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedCurrentSavings).WhenSourceChanges(() =>
            {
                CurrentSavingSlider.RightText = ViewModel.DisplayedCurrentSavings;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedOtherSavings).WhenSourceChanges(() =>
            {
                OtherSavingSlider.RightText = ViewModel.DisplayedOtherSavings;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.OtherSavingWarning).WhenSourceChanges(() =>
            {
                // OtherSavingWarning toggles the warning icon on the other savings slider.
                OtherSavingSlider.WarningIconVisible = ViewModel.OtherSavingWarning;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedSavingDuration).WhenSourceChanges(() =>
            {
                SavingDurationSlider.RightText = ViewModel.DisplayedSavingDuration;
            }).AttachTo(_bindings);

            // The computed saved amount is shown in its own text view rather than on a slider.
            this.SetBinding(() => ViewModel.DisplayedSavedValue).WhenSourceChanges(() =>
            {
                SavedAmountTextView.Text = ViewModel.DisplayedSavedValue;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedMonthlyIncomeDuration).WhenSourceChanges(() =>
            {
                MonthlyIncomeSlider.RightText = ViewModel.DisplayedMonthlyIncomeDuration;
            }).AttachTo(_bindings);

            // The monthly income slider's title is bound, like the percent slider's, instead of
            // being set once in InitViews.
            this.SetBinding(() => ViewModel.DisplayedMonthlyIncomeDurationTitle).WhenSourceChanges(() =>
            {
                MonthlyIncomeSlider.Title = ViewModel.DisplayedMonthlyIncomeDurationTitle;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedInvestmentRates).WhenSourceChanges(() =>
            {
                InvestmentRateSlider.RightText = ViewModel.DisplayedInvestmentRates;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedInflationRates).WhenSourceChanges(() =>
            {
                InflationRateSlider.RightText = ViewModel.DisplayedInflationRates;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.YearlyIncomeWarning).WhenSourceChanges(() =>
            {
                // The yearly income warning flag drives only that slider's warning icon.
                YearlyIncomeSlider.WarningIconVisible = ViewModel.YearlyIncomeWarning;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.PercentOfYearlyIncomeWarning).WhenSourceChanges(() =>
            {
                PercentOfYearlyIncomeSlider.WarningIconVisible = ViewModel.PercentOfYearlyIncomeWarning;
            }).AttachTo(_bindings);

            // The current savings slider's warning icon follows AvailableSavingWarning, not a
            // property named after current savings.
            this.SetBinding(() => ViewModel.AvailableSavingWarning).WhenSourceChanges(() =>
            {
                CurrentSavingSlider.WarningIconVisible = ViewModel.AvailableSavingWarning;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.SavingDurationWarning).WhenSourceChanges(() =>
            {
                // The saving duration slider's warning icon follows SavingDurationWarning. The
                // monthly income, investment rate and inflation rate sliders get no warning
                // binding here.
                SavingDurationSlider.WarningIconVisible = ViewModel.SavingDurationWarning;
            }).AttachTo(_bindings);
        }
    }
}
