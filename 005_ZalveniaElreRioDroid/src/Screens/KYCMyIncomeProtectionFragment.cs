/*
 * Sets up an Android screen of seven sliders and a save button for income protection figures,
 * backed by KYCMyIncomeProtectionViewModel. OnCreatedView gives each slider its title, maximum and
 * calculator visibility, and adds a back button to the header. LoadData then copies the view
 * model's stored values into the sliders. Each slider move is written back to the matching view
 * model property, and MVVM Light bindings copy the view model's formatted text and warning flags
 * back onto the sliders. The save button hands off to the view model's SaveIncomeProtection.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class KYCMyIncomeProtectionFragment : KYCMyNeedsFragment<CommonHeader, KYCMyIncomeProtectionViewModel>
    {
        /// <summary>
        /// Backing fields for the lazily found views at the bottom of the class; each stays null
        /// until its property is first read.
        /// </summary>
        private AppCompatTextView _titleTextView;
        private TextView _unplannedYearTextView;
        private AppCompatButton _saveButton;
        private Slider _inflationRateSlider;
        private Slider _monthlyLifestyleExpenseSlider;
        private Slider _familyMonthlyLifestyleExpenseSlider;
        private Slider _supportEndAgeSlider;
        private Slider _monthlyLoanCostSlider;
        private Slider _monthlyLoanEndAgeSlider;
        private Slider _unplannedYearSlider;

        protected override int LayoutResource => Resource.Layout.KYCMyIncomeProtectionView;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // The base call runs first, so the views this method fills in are set up only after
            // the base class has done its own work.
            base.OnCreatedView(inflater);
            TitleTextView.Text = ViewModel.Title;

            MonthlyLifestyleExpenseSlider.Title = ViewModel.MyMonthlyLifestyleTitle;
            MonthlyLifestyleExpenseSlider.ProgressMaxValue = ViewModel.MaximumLifeStyleExpenses;
            // Calculator visibility is Visible only for the three money sliders (own lifestyle,
            // family lifestyle, loan cost); the age, year and rate sliders below use Invisible,
            // which hides the control but keeps its space in the layout.
            MonthlyLifestyleExpenseSlider.CalculatorVisibility = ViewStates.Visible;

            FamilyMonthlyLifestyleExpenseSlider.Title = ViewModel.MyFamilyMonthlyLifestyleTitle;
            FamilyMonthlyLifestyleExpenseSlider.ProgressMaxValue = ViewModel.MaximumFamilyMonthlyLifestyle;
            FamilyMonthlyLifestyleExpenseSlider.CalculatorVisibility = ViewStates.Visible;

            SupportEndAgeSlider.Title = ViewModel.StopSupportingAgeTitle;
            // Each maximum comes from the view model, so a value set later in InitCurrentValue is
            // only meaningful within the range fixed here.
            SupportEndAgeSlider.ProgressMaxValue = ViewModel.MaximumAge;
            SupportEndAgeSlider.CalculatorVisibility = ViewStates.Invisible;

            MonthlyLoanCostSlider.Title = ViewModel.MyMonthlyLoanCostTitle;
            MonthlyLoanCostSlider.ProgressMaxValue = ViewModel.MaximumLoanCost;
            MonthlyLoanCostSlider.CalculatorVisibility = ViewStates.Visible;

            MonthlyLoanEndAgeSlider.Title = ViewModel.MyMonthlyLoanEndAgeTitle;
            MonthlyLoanEndAgeSlider.ProgressMaxValue = ViewModel.MaximumMonthlyLoanAge;
            MonthlyLoanEndAgeSlider.CalculatorVisibility = ViewStates.Invisible;

            UnplannedYearSlider.Title = ViewModel.UnplannedYearsTitle;
            UnplannedYearSlider.ProgressMaxValue = ViewModel.MaximumUnplannedYears;
            UnplannedYearSlider.CalculatorVisibility = ViewStates.Invisible;

            InflationRateSlider.Title = ViewModel.InflationRateTitle;
            InflationRateSlider.ProgressMaxValue = ViewModel.MaximumPercent;
            InflationRateSlider.CalculatorVisibility = ViewStates.Invisible;

            SaveButton.Text = ViewModel.SaveButtonTitle;
            // The button colour comes from a hex string in the app's configuration, not from the
            // layout.
            SaveButton.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));

            // Tapping this header image button calls Navigator.GoBack; it becomes the only left
            // item passed to the header below.
            ZalveniaHeaderItem StartButton = ZalveniaHeaderItem.CreateImageButton(inflater.Context, Resource.Drawable.backbuttonHigh, Navigator.GoBack);

            List<ZalveniaHeaderItem> leftItems = new List<ZalveniaHeaderItem>
            {
                StartButton
            };

            HeaderView.SetLeftItems(leftItems);
        }
        protected override void LoadData(object arg)
        {
            // Current values are pushed into the sliders only after the base has loaded its data,
            // so they reflect whatever the view model holds at that point.
            base.LoadData(arg);

            InitCurrentValue();
        }

        /// <summary>
        /// Copies all seven stored view model values into the sliders' current positions; it sets
        /// no titles or maximums, which OnCreatedView handles.
        /// </summary>
        private void InitCurrentValue()
        {
            MonthlyLifestyleExpenseSlider.ProgressCurrentValue = ViewModel.MonthlyLifestyleExpenses;
            FamilyMonthlyLifestyleExpenseSlider.ProgressCurrentValue = ViewModel.FamilyMonthlyLifestyleExpenses;
            SupportEndAgeSlider.ProgressCurrentValue = ViewModel.StopSupportingAge;
            MonthlyLoanCostSlider.ProgressCurrentValue = ViewModel.MonthlyLoanCost;
            MonthlyLoanEndAgeSlider.ProgressCurrentValue = ViewModel.MonthlyLoanEndAge;
            UnplannedYearSlider.ProgressCurrentValue = ViewModel.UnplannedYears;
            InflationRateSlider.ProgressCurrentValue = ViewModel.InflationRates;
        }

        /// <summary>
        /// All seven sliders share one handler, which works out the source slider from the sender;
        /// the save button gets its own handler.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            MonthlyLifestyleExpenseSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            FamilyMonthlyLifestyleExpenseSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            SupportEndAgeSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            MonthlyLoanCostSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            MonthlyLoanEndAgeSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            UnplannedYearSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            InflationRateSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            SaveButton.Click += OnSaveButtonClick;
        }

        /// <summary>
        /// Every += in RegisterEvents has a matching -= here, so a register and unregister cycle
        /// leaves each slider with one handler at most and does not make the view model write twice
        /// per move.
        /// </summary>
        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            MonthlyLifestyleExpenseSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            FamilyMonthlyLifestyleExpenseSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            SupportEndAgeSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            MonthlyLoanCostSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            MonthlyLoanEndAgeSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            UnplannedYearSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            InflationRateSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            SaveButton.Click -= OnSaveButtonClick;
        }

        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            // All saving logic lives in the view model; the fragment only forwards the tap.
            ViewModel.SaveIncomeProtection();
        }

        /// <summary>
        /// Finds the slider that raised the event by comparing the sender's hash code with each
        /// slider's, in a fixed order. The first match writes e.Progress to its view model property
        /// and returns. A sender that matches none leaves the view model unchanged.
        /// </summary>
        private void OnSliderOnCurrentValueChanged(object sender, Slider.ProgressChangedEventArgs e)
        {
            // Reading a slider property below runs its lazy lookup, so this handler also triggers
            // FindViewById for any slider not yet cached.
            var senderHashCode = sender.GetHashCode();

            if (senderHashCode == MonthlyLifestyleExpenseSlider.GetHashCode())
            {
                ViewModel.MonthlyLifestyleExpenses = e.Progress;
                return;
            }

            if (senderHashCode == FamilyMonthlyLifestyleExpenseSlider.GetHashCode())
            {
                ViewModel.FamilyMonthlyLifestyleExpenses = e.Progress;
                return;
            }

            if (senderHashCode == SupportEndAgeSlider.GetHashCode())
            {
                // Age and year values are cast to int, which truncates rather than rounds: a
                // progress of 64.9 stores 64.
                ViewModel.StopSupportingAge = (int)e.Progress;
                return;
            }

            if (senderHashCode == MonthlyLoanCostSlider.GetHashCode())
            {
                ViewModel.MonthlyLoanCost = e.Progress;
                return;
            }

            if (senderHashCode == MonthlyLoanEndAgeSlider.GetHashCode())
            {
                ViewModel.MonthlyLoanEndAge = (int)e.Progress;
                return;
            }

            if (senderHashCode == UnplannedYearSlider.GetHashCode())
            {
                ViewModel.UnplannedYears = (int)e.Progress;
                return;
            }

            if (senderHashCode == InflationRateSlider.GetHashCode())
                ViewModel.InflationRates = e.Progress;
        }

        /// <summary>
        /// Each binding watches a view model property and, when it changes, runs WhenSourceChanges
        /// to copy the value onto the slider. The flow is one way: the sliders write to the view
        /// model only through OnSliderOnCurrentValueChanged, never through these bindings. AttachTo
        /// adds each binding to _bindings, which keeps a reference to it.
        /// </summary>
        protected override void SetBindings()
        {
            // RightText shows the view model's formatted string (for example a currency amount)
            // instead of the raw progress number, so the display wording is controlled by the view
            // model.
            this.SetBinding(() => ViewModel.DisplayedMonthlyLifeStyleExpenses, () => MonthlyLifestyleExpenseSlider.RightText)
                .WhenSourceChanges(() => { MonthlyLifestyleExpenseSlider.RightText = ViewModel.DisplayedMonthlyLifeStyleExpenses; })
                .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedFamilyMonthlyLifeStyleExpenses, () => FamilyMonthlyLifestyleExpenseSlider.RightText)
                .WhenSourceChanges(() => { FamilyMonthlyLifestyleExpenseSlider.RightText = ViewModel.DisplayedFamilyMonthlyLifeStyleExpenses; })
                .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedStopSupportingEndAge, () => SupportEndAgeSlider.RightText)
                .WhenSourceChanges(() => { SupportEndAgeSlider.RightText = ViewModel.DisplayedStopSupportingEndAge; })
                .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedMonthlyLoanCost, () => MonthlyLoanCostSlider.RightText)
                .WhenSourceChanges(() => { MonthlyLoanCostSlider.RightText = ViewModel.DisplayedMonthlyLoanCost; })
                .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedMonthlyLoanEndAge, () => MonthlyLoanEndAgeSlider.RightText)
                .WhenSourceChanges(() => { MonthlyLoanEndAgeSlider.RightText= ViewModel.DisplayedMonthlyLoanEndAge; })
                .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedUnplannedYears, () => UnplannedYearSlider.RightText)
                .WhenSourceChanges(() => { UnplannedYearSlider.RightText = ViewModel.DisplayedUnplannedYears; })
                .AttachTo(_bindings);
            // The unplanned years value feeds two targets: the slider's right text above, and this
            // separate analytics text view, which has no slider of its own.
            this.SetBinding(()=>ViewModel.DisplayedUnplannedYearsAnalytics,()=>UnplannedYearTextView.Text)
                .WhenSourceChanges(() => { UnplannedYearTextView.Text = ViewModel.DisplayedUnplannedYearsAnalytics; })
                .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.DisplayedInflationRates, () => InflationRateSlider.RightText)
                .WhenSourceChanges(() => { InflationRateSlider.RightText = ViewModel.DisplayedInflationRates; })
                .AttachTo(_bindings);

            //warnings
            this.SetBinding(() => ViewModel.MonthlyLifestyleExpensesWarning, () => MonthlyLifestyleExpenseSlider.WarningIconVisible)
               .WhenSourceChanges(() => { MonthlyLifestyleExpenseSlider.WarningIconVisible = ViewModel.MonthlyLifestyleExpensesWarning; })
               .AttachTo(_bindings);
            // Only five sliders get warning icon bindings; the unplanned years and inflation rate
            // sliders have none, so their WarningIconVisible is never set here.
            this.SetBinding(() => ViewModel.FamilyMonthlyLifestyleExpensesWarning, () => FamilyMonthlyLifestyleExpenseSlider.WarningIconVisible)
               .WhenSourceChanges(() => { FamilyMonthlyLifestyleExpenseSlider.WarningIconVisible = ViewModel.FamilyMonthlyLifestyleExpensesWarning; })
               .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.StopSupportingAgeWarning, () => SupportEndAgeSlider.WarningIconVisible)
               .WhenSourceChanges(() => { SupportEndAgeSlider.WarningIconVisible = ViewModel.StopSupportingAgeWarning; })
               .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.MonthlyLoanCostWarning, () => MonthlyLoanCostSlider.WarningIconVisible)
               .WhenSourceChanges(() => { MonthlyLoanCostSlider.WarningIconVisible = ViewModel.MonthlyLoanCostWarning; })
               .AttachTo(_bindings);
            this.SetBinding(() => ViewModel.MonthlyLoanEndAgeWarning, () => MonthlyLoanEndAgeSlider.WarningIconVisible)
               .WhenSourceChanges(() => { MonthlyLoanEndAgeSlider.WarningIconVisible = ViewModel.MonthlyLoanEndAgeWarning; })
               .AttachTo(_bindings);
        }

        /// <summary>
        /// Lazy view lookups: the first read calls FindViewById and caches the result in the
        /// backing field. If the lookup returns null, nothing is cached and the next read searches
        /// again. These properties only work once the layout from LayoutResource is in place.
        /// </summary>
        private AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.titleTextView));
        private TextView UnplannedYearTextView => _unplannedYearTextView ?? (_unplannedYearTextView = FindViewById<TextView>(Resource.Id.unplannedYearTextView));
        private AppCompatButton SaveButton => _saveButton ?? (_saveButton = FindViewById<AppCompatButton>(Resource.Id.saveButton));
        /// <summary>
        /// Slider is this app's own view type, so FindViewById&lt;Slider&gt; needs the layout to
        /// declare a Slider under each of these ids.
        /// </summary>
        private Slider InflationRateSlider => _inflationRateSlider ?? (_inflationRateSlider = FindViewById<Slider>(Resource.Id.inflationRateSlider));
        private Slider MonthlyLifestyleExpenseSlider => _monthlyLifestyleExpenseSlider ?? (_monthlyLifestyleExpenseSlider = FindViewById<Slider>(Resource.Id.monthlyLifestyleExpenseSlider));
        private Slider FamilyMonthlyLifestyleExpenseSlider => _familyMonthlyLifestyleExpenseSlider ?? (_familyMonthlyLifestyleExpenseSlider = FindViewById<Slider>(Resource.Id.familyMonthlyLifestyleExpenseSlider));
        private Slider SupportEndAgeSlider => _supportEndAgeSlider ?? (_supportEndAgeSlider = FindViewById<Slider>(Resource.Id.supportEndAgeSlider));
        private Slider MonthlyLoanCostSlider => _monthlyLoanCostSlider ?? (_monthlyLoanCostSlider = FindViewById<Slider>(Resource.Id.monthlyLoanCostSlider));
        private Slider MonthlyLoanEndAgeSlider => _monthlyLoanEndAgeSlider ?? (_monthlyLoanEndAgeSlider = FindViewById<Slider>(Resource.Id.monthlyLoanEndAgeSlider));
        private Slider UnplannedYearSlider => _unplannedYearSlider ?? (_unplannedYearSlider = FindViewById<Slider>(Resource.Id.unplannedYearSlider));
    }
}
