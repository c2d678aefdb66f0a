/*
 * Shows a retirement-planning form with six sliders. Slider changes are written into a
 * KYCMyRetirementViewModel, and the view model's formatted display strings and warning flags are
 * shown back on the screen. A generic base fragment copies a FutureNeeds argument into the view
 * model when data loads, and the retirement fragment then seeds each slider's current value from
 * the view model. OnCreatedView fills in titles, maximums, calculator visibility and a back
 * button. RegisterEvents and UnregisterEvents attach and detach one shared change handler and the
 * save click, SetBindings pushes values one way from view model to views, and views are looked up
 * lazily and cached in fields.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Base for the "my needs" screens: it adds only the step that hands a FutureNeeds load
    /// argument to any KYCMyNeedsViewModel-derived view model.
    /// </summary>
    abstract class KYCMyNeedsFragment<THeader, TViewModel> : BaseFragmentWithDynamicHeader<THeader, TViewModel>
        where THeader : ZalveniaHeader
        where TViewModel : KYCMyNeedsViewModel
    {
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            // A null argument, or one of any other type, leaves ViewModel.FutureNeeds as it was
            // rather than clearing it.
            if (arg is FutureNeeds futureNeeds)
            {
                ViewModel.FutureNeeds = futureNeeds;
            }
        }
    }

    class KYCMyRetirementFragment : KYCMyNeedsFragment<CommonHeader, KYCMyRetirementViewModel>
    {
        /// <summary>
        /// Backing fields for the lazy view properties below; each stays null until its property is
        /// first read.
        /// </summary>
        private AppCompatTextView _titleTextView;
        private AppCompatButton _saveButton;
        private Slider _inflationRateSlider;
        private Slider _investmentRateSlider;
        private Slider _startSavingSlider;
        private AppCompatTextView _saveEveryMonthTextView;
        private AppCompatTextView _needToHaveSavedTextView;
        private Slider _retireAtSlider;
        private Slider _receiveIncomeDurationSlider;
        private Slider _receiveEveryMonthSlider;

        protected override int LayoutResource => Resource.Layout.KYCMyRetirement;
    

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            // Each view here is reached through its lazy property, so this first read is what
            // looks it up in the inflated layout and caches it.
            TitleTextView.Text = ViewModel.Title;
            RetireAtSlider.Title = ViewModel.RetireAtTitle;
            ReceiveIncomeDurationSlider.Title = ViewModel.ReceiveAnIncomeTitle;
            ReceiveEveryMonthSlider.Title = ViewModel.ReceiveEveryMonthTitle;
            InvestmentRateSlider.Title = ViewModel.InvestmentRateTitle;
            InflationRateSlider.Title = ViewModel.InflationRateTitle;
            StartSavingInSlider.Title = ViewModel.StartSavingTitle;
            SaveButton.Text = ViewModel.SaveButtonTitle;
            SaveButton.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1, 255));

            //Add value
            RetireAtSlider.ProgressMaxValue = ViewModel.MaxRetireDuration;
            // Both rate sliders share ViewModel.MaxPercentage as their upper bound, while the age,
            // duration and amount sliders each take their own maximum.
            ReceiveIncomeDurationSlider.ProgressMaxValue = ViewModel.MaxIncomeReceiveDuration;
            ReceiveEveryMonthSlider.ProgressMaxValue = ViewModel.MaxAmountCanReceive;
            InvestmentRateSlider.ProgressMaxValue = ViewModel.MaxPercentage;
            InflationRateSlider.ProgressMaxValue = ViewModel.MaxPercentage;
            StartSavingInSlider.ProgressMaxValue = ViewModel.MaxStartSavingDuration;
            
            //Add calculator visibility
            RetireAtSlider.CalculatorVisibility = ViewStates.Invisible;
            ReceiveIncomeDurationSlider.CalculatorVisibility = ViewStates.Invisible;
            // Only the monthly receive amount slider shows its calculator; the other five hide it
            // with Invisible.
            ReceiveEveryMonthSlider.CalculatorVisibility = ViewStates.Visible;
            InvestmentRateSlider.CalculatorVisibility = ViewStates.Invisible;
            InflationRateSlider.CalculatorVisibility = ViewStates.Invisible;
            StartSavingInSlider.CalculatorVisibility = ViewStates.Invisible;
            
            // The header gets a single left item, a white back icon whose press calls
            // Navigator.GoBack.
            var leftBackItem =
                ZalveniaHeaderItem.CreateImageButton(inflater.Context, Resource.Drawable.BackIconWhite, Navigator.GoBack);

            var leftItems = new List<ZalveniaHeaderItem> { leftBackItem };
            HeaderView.SetLeftItems(leftItems);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Runs after base.LoadData, so any FutureNeeds passed as the argument is already on
            // the view model when the six current values are read into the sliders.
            InitCurrentValue();
        }

        private void InitCurrentValue()
        {
            RetireAtSlider.ProgressCurrentValue = ViewModel.RetireAtAge;
            ReceiveIncomeDurationSlider.ProgressCurrentValue = ViewModel.ReceiveIncomeDuration;
            ReceiveEveryMonthSlider.ProgressCurrentValue = ViewModel.ReceiveEveryMonthAmount;
            InvestmentRateSlider.ProgressCurrentValue = ViewModel.InvestmentRates;
            InflationRateSlider.ProgressCurrentValue = ViewModel.InflationRates;
            StartSavingInSlider.ProgressCurrentValue = ViewModel.StartSavingInYear;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            
            // All six sliders share one handler, which tells them apart by comparing the sender's
            // hash code against each slider's.
            RetireAtSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            ReceiveIncomeDurationSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            ReceiveEveryMonthSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            InvestmentRateSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            InflationRateSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            StartSavingInSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            
            SaveButton.Click += OnSaveButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            
            // Detaches the same delegates RegisterEvents added. If a register/unregister pair got
            // out of step, handlers would stack and each slider change would be written to the
            // view model more than once.
            RetireAtSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            ReceiveIncomeDurationSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            ReceiveEveryMonthSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            InvestmentRateSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            InflationRateSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            StartSavingInSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            
            SaveButton.Click -= OnSaveButtonClick;
        }

        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            // The screen only forwards the click; what saving does is decided by the view model.
            ViewModel.SaveRetirement();
        }

        private void OnSliderOnCurrentValueChanged(object sender, Slider.ProgressChangedEventArgs e)
        {
            // The sender is matched in a fixed order and only the first matching branch runs. For
            // example, moving the inflation slider to 3 skips the first four checks and sets
            // ViewModel.InflationRates to 3. A sender that matches none of the six is ignored.
            int hashCode = sender.GetHashCode();

            if (hashCode == RetireAtSlider.GetHashCode())
            {
                ViewModel.RetireAtAge = e.Progress;
            }
            else if (hashCode == ReceiveIncomeDurationSlider.GetHashCode())
            {
                ViewModel.ReceiveIncomeDuration = e.Progress;
            }
            else if (hashCode == ReceiveEveryMonthSlider.GetHashCode())
            {
                ViewModel.ReceiveEveryMonthAmount = e.Progress;
            }
            else if (hashCode == InvestmentRateSlider.GetHashCode())
            {
                ViewModel.InvestmentRates = e.Progress;
            }
            else if (hashCode == InflationRateSlider.GetHashCode())
            {
                ViewModel.InflationRates = e.Progress;
            }
            else if (hashCode == StartSavingInSlider.GetHashCode())
            {
                ViewModel.StartSavingInYear = e.Progress;
            }
        }
        
        
        protected override void SetBindings()
        {
            // Each binding reads a formatted Displayed* property and writes it into a view
            // whenever the property changes. Data flows one way only, with slider input going back
            // through OnSliderOnCurrentValueChanged instead. Every binding is attached to
            // _bindings.
            this.SetBinding(() => ViewModel.DisplayedRetireAtAge).WhenSourceChanges(() =>
                RetireAtSlider.RightText = ViewModel.DisplayedRetireAtAge).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedReceiveIncomeDuration).WhenSourceChanges(() =>
                ReceiveIncomeDurationSlider.RightText = ViewModel.DisplayedReceiveIncomeDuration).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedReceiveEveryMonthAmount).WhenSourceChanges(() =>
                ReceiveEveryMonthSlider.RightText = ViewModel.DisplayedReceiveEveryMonthAmount).AttachTo(_bindings);
            // The computed savings target is shown in a plain text view, not on a slider, so the
            // user can read it but cannot set it directly.
            this.SetBinding(() => ViewModel.DisplayedSavedAmountAtAge).WhenSourceChanges(() =>
                NeedToHaveSavedTextView.Text = ViewModel.DisplayedSavedAmountAtAge).AttachTo(_bindings);
            
            this.SetBinding(() => ViewModel.DisplayedInvestmentRates).WhenSourceChanges(() =>
                InvestmentRateSlider.RightText = ViewModel.DisplayedInvestmentRates).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedInflationRates).WhenSourceChanges(() =>
                InflationRateSlider.RightText = ViewModel.DisplayedInflationRates).AttachTo(_bindings);
            // The monthly savings figure likewise goes to a text view, and no slider drives it
            // directly.
            this.SetBinding(() => ViewModel.DisplayedEveryMonthSavedAmount).WhenSourceChanges(() =>
                SaveEveryMonthTextView.Text = ViewModel.DisplayedEveryMonthSavedAmount).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedStartSavingInYear).WhenSourceChanges(() =>
                StartSavingInSlider.RightText = ViewModel.DisplayedStartSavingInYear).AttachTo(_bindings);
            
            // Warning flags toggle the warning icon on only three sliders: retire-at age, income
            // duration and monthly amount. The rate and start-saving sliders never show one.
            this.SetBinding(() => ViewModel.RetireAtWarning).WhenSourceChanges(() =>
                    RetireAtSlider.WarningIconVisible = ViewModel.RetireAtWarning)
                .AttachTo(_bindings);
                
            this.SetBinding(() => ViewModel.ReceiveIncomeDurationWarning).WhenSourceChanges(() =>
                    ReceiveIncomeDurationSlider.WarningIconVisible = ViewModel.ReceiveIncomeDurationWarning)
                .AttachTo(_bindings);
                
            this.SetBinding(() => ViewModel.MonthlyReceivedAmountWarning).WhenSourceChanges(() =>
                    ReceiveEveryMonthSlider.WarningIconVisible = ViewModel.MonthlyReceivedAmountWarning)
                .AttachTo(_bindings);
        }

        /// <summary>
        /// Each lookup runs FindViewById at most once while it succeeds, because the result is
        /// cached in the backing field. A null result is not cached, so the lookup repeats on the
        /// next access.
        /// </summary>
        private AppCompatTextView TitleTextView =>
            _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(2131296858));

        private AppCompatButton SaveButton =>
            _saveButton ?? (_saveButton = FindViewById<AppCompatButton>(2131296855));

        private Slider InflationRateSlider =>
            _inflationRateSlider ?? (_inflationRateSlider = FindViewById<Slider>(2131296849));

        private Slider InvestmentRateSlider =>
            _investmentRateSlider ?? (_investmentRateSlider = FindViewById<Slider>(2131296850));

        private Slider StartSavingInSlider =>
            _startSavingSlider ?? (_startSavingSlider = FindViewById<Slider>(2131296857));

        private AppCompatTextView SaveEveryMonthTextView =>
            _saveEveryMonthTextView ?? (_saveEveryMonthTextView = FindViewById<AppCompatTextView>(2131296856));

        private AppCompatTextView NeedToHaveSavedTextView =>
            _needToHaveSavedTextView ?? (_needToHaveSavedTextView = FindViewById<AppCompatTextView>(2131296851));

        /// <summary>
        /// The retire-at slider is compared first in the change handler, so its lookup runs on
        /// every slider change until it is cached.
        /// </summary>
        private Slider RetireAtSlider =>
            _retireAtSlider ?? (_retireAtSlider = FindViewById<Slider>(2131296854));

        private Slider ReceiveIncomeDurationSlider =>
            _receiveIncomeDurationSlider ?? (_receiveIncomeDurationSlider = FindViewById<Slider>(2131296853));

        private Slider ReceiveEveryMonthSlider =>
            _receiveEveryMonthSlider ?? (_receiveEveryMonthSlider = FindViewById<Slider>(2131296852));
    }
}
