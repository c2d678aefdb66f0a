/*
 * Runs a health questionnaire screen backed by KYCMyHealthViewModel. It has three score sliders
 * for smoking, drinking and healthy eating, sliders for height and weight, two index labels and a
 * save button. OnCreatedView must run before the other methods, because they all use the widget
 * fields that FindViews fills. Values flow both ways. LoadData copies the view model's stored
 * values onto the sliders, and slider moves are written straight back into view model properties.
 * Bindings push the view model's display strings and warning flags into the labels and sliders,
 * and the save button only asks the view model to save.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using System;
    using System.Collections.Generic;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Dorveza.Droid.Helpers;
    using GalaSoft.MvvmLight.Helpers;
    using Zalvenia.ElreRio.Core.ViewModels;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;
    using static Zalvenia.ElreRio.Droid.Views.Slider;
    using Android.Support.V7.Widget;
    using Zalvenia.ElreRio.Droid.Screens.KYCMyHealth;
    using Android.Content;

    /// <summary>
    /// The generic arguments choose the header type and view model for the KYCMyNeedsFragment base,
    /// which supplies HeaderView, ViewModel, Navigator and _bindings.
    /// </summary>
    internal class KYCMyHealthFragment : KYCMyNeedsFragment<CommonHeader, KYCMyHealthViewModel>
    {
        private AppCompatTextView _titleTextView;
        private AppCompatTextView _lifestyleIndexTextView;
        private AppCompatTextView _bodyMassIndexTextView;
        /// <summary>
        /// Each slider maps to exactly one view model property, and the same pairing is used in
        /// InitCurrentValue and OnSliderCurrentValueChanged.
        /// </summary>
        private MyHealthSlider _iSmokeSlider;
        private MyHealthSlider _iDrinkSlider;
        private MyHealthSlider _iEatSlider;
        private MyHealthSlider _myHeightSlider;
        private MyHealthSlider _myWeightSlider;
        private AppCompatButton _saveButton;

        /// <summary>
        /// Layout that holds every Resource.Id looked up in FindViews.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.KYCMyHealthLayout;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            // FindViews has to come first, since InitViews dereferences the fields it sets.
            FindViews();
            InitViews(inflater.Context);
        }

        /// <summary>
        /// Caches each widget from the inflated layout in a field, so handlers and bindings never
        /// look views up again.
        /// </summary>
        private void FindViews()
        {
            _titleTextView = FindViewById<AppCompatTextView>(Resource.Id.titleTextView);
            _iSmokeSlider = FindViewById<MyHealthSlider>(Resource.Id.iSmokeSlider);
            _iDrinkSlider = FindViewById<MyHealthSlider>(Resource.Id.iDrinkSlider);
            _iEatSlider = FindViewById<MyHealthSlider>(Resource.Id.iEatSlider);
            _lifestyleIndexTextView = FindViewById<AppCompatTextView>(Resource.Id.lifestyleIndexTextView);
            _myHeightSlider = FindViewById<MyHealthSlider>(Resource.Id.myHeightSlider);
            _myWeightSlider = FindViewById<MyHealthSlider>(Resource.Id.myWeightSlider);
            _bodyMassIndexTextView = FindViewById<AppCompatTextView>(Resource.Id.bodyMassIndexTextView);
            _saveButton = FindViewById<AppCompatButton>(Resource.Id.saveButton);
        }

        /// <summary>
        /// Sets the fixed parts of each slider: title, end labels and range. Current positions are
        /// set separately in InitCurrentValue once data is loaded.
        /// </summary>
        private void InitViews(Context context)
        {
            _titleTextView.Text = ViewModel.Title;
            // The three score sliders share one range, 0 to ViewModel.MaximumScore, and the same
            // Never/Alot end labels.
            _iDrinkSlider.Title = ViewModel.IDrinkTitle;
            _iDrinkSlider.SliderLeftText = ViewModel.Never;
            _iDrinkSlider.SliderRightText = ViewModel.Alot;
            _iDrinkSlider.SliderMaxValue = ViewModel.MaximumScore;
            _iDrinkSlider.SliderMinValue = 0;

            _iSmokeSlider.Title = ViewModel.ISmokeTitle;
            _iSmokeSlider.SliderLeftText = ViewModel.Never;
            _iSmokeSlider.SliderRightText = ViewModel.Alot;
            _iSmokeSlider.SliderMaxValue = ViewModel.MaximumScore;
            _iSmokeSlider.SliderMinValue = 0;

            _iEatSlider.Title = ViewModel.IEatHealthyTitle;
            _iEatSlider.SliderLeftText = ViewModel.Never;
            _iEatSlider.SliderRightText = ViewModel.Alot;
            _iEatSlider.SliderMinValue = 0;
            _iEatSlider.SliderMaxValue = ViewModel.MaximumScore;

            _myHeightSlider.Title = ViewModel.MyHeightTitle;
            // Height and weight get no fixed right-hand text here. SetBindings fills
            // SliderRightText with the displayed value, and these lines make that label black.
            _myHeightSlider.SliderMaxValue = ViewModel.MaximumHeight;
            _myHeightSlider.SliderRightLabel.SetTextColor(Android.Graphics.Color.Black);
            _myHeightSlider.SliderMinValue = ViewModel.MinimumHeight;

            _myWeightSlider.Title = ViewModel.MyWeightTitle;
            _myWeightSlider.SliderMaxValue = ViewModel.MaximumWeight;
            _myWeightSlider.SliderRightLabel.SetTextColor(Android.Graphics.Color.Black);
            _myWeightSlider.SliderMinValue = ViewModel.MinimumWeight;

            _saveButton.Text = ViewModel.SaveButtonTitle;
            // The button background comes from the configured MainColor1 hex string, converted by
            // ColorUtils.FromHex with 255 as its second argument.
            _saveButton.SetBackgroundColor(global::Dorveza.Droid.Helpers.ColorUtils.FromHex(App.Instance.Configs.MainColor1, 255));

            // The header gets a single left item, a back arrow that calls Navigator.GoBack when
            // tapped.
            var backButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.arrow_icon, Navigator.GoBack);
            var leftItems = new List<ZalveniaHeaderItem>
            {
                backButton
            };
            this.HeaderView.SetLeftItems(leftItems);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Runs after base.LoadData, so the sliders start from whatever values the base load
            // leaves in the view model.
            InitCurrentValue();
        }

        /// <summary>
        /// Copies the five view model values onto the sliders. This is the reverse of the mapping
        /// that OnSliderCurrentValueChanged writes back.
        /// </summary>
        private void InitCurrentValue()
        {
            _iDrinkSlider.SliderCurrentValue = this.ViewModel.IDrinkScore;
            _iSmokeSlider.SliderCurrentValue = this.ViewModel.ISmokeScore;
            _iEatSlider.SliderCurrentValue = this.ViewModel.IEatHealthyScore;
            _myHeightSlider.SliderCurrentValue = this.ViewModel.MyHeight;
            _myWeightSlider.SliderCurrentValue = this.ViewModel.MyWeight;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // All five sliders share one handler, which tells them apart by sender.
            _iSmokeSlider.OnCurrentValueChanged += OnSliderCurrentValueChanged;
            _iDrinkSlider.OnCurrentValueChanged += OnSliderCurrentValueChanged;
            _iEatSlider.OnCurrentValueChanged += OnSliderCurrentValueChanged;
            _myHeightSlider.OnCurrentValueChanged += OnSliderCurrentValueChanged;
            _myWeightSlider.OnCurrentValueChanged += OnSliderCurrentValueChanged;
            _saveButton.Click += OnSaveButtonTouchUpInside;
        }

        protected override void UnregisterEvents()
        {
            // Removes exactly the subscriptions RegisterEvents adds, so registering again does not
            // run each handler twice.
            base.UnregisterEvents();
            _iSmokeSlider.OnCurrentValueChanged -= OnSliderCurrentValueChanged;
            _iDrinkSlider.OnCurrentValueChanged -= OnSliderCurrentValueChanged;
            _iEatSlider.OnCurrentValueChanged -= OnSliderCurrentValueChanged;
            _myHeightSlider.OnCurrentValueChanged -= OnSliderCurrentValueChanged;
            _myWeightSlider.OnCurrentValueChanged -= OnSliderCurrentValueChanged;
            _saveButton.Click -= OnSaveButtonTouchUpInside;
        }

        private void OnSaveButtonTouchUpInside(object sender, EventArgs e)
        {
            // Slider values are already in the view model, since every change is written through
            // as it happens, so saving needs nothing from the widgets.
            this.ViewModel.SaveMyHealth();
        }

        /// <summary>
        /// Writes the new progress into the view model property of the slider that raised the
        /// event. The sender's hash code is compared with each slider's in turn: the first match
        /// wins, and a sender matching none is ignored. Example: dragging the drink slider to 4
        /// sets IDrinkScore to 4.
        /// </summary>
        private void OnSliderCurrentValueChanged(object sender, ProgressChangedEventArgs e)
        {
            var value = e.Progress;
            var send = sender.GetHashCode();
            if (send == _iSmokeSlider.GetHashCode())
            {
                this.ViewModel.ISmokeScore = value;
            }
            else if (send == _iDrinkSlider.GetHashCode())
            {
                this.ViewModel.IDrinkScore = value;
            }
            else if (send == _iEatSlider.GetHashCode())
            {
                this.ViewModel.IEatHealthyScore = value;
            }
            else if (send == _myHeightSlider.GetHashCode())
            {
                this.ViewModel.MyHeight = value;
            }
            else if (send == _myWeightSlider.GetHashCode())
            {
                this.ViewModel.MyWeight = value;
            }
        }

        protected override void SetBindings()
        {
            // Each binding watches one view model property and reruns its callback whenever that
            // property changes, then is attached to the inherited _bindings collection. This one
            // shows the formatted height as the height slider's right-hand text.
            this.SetBinding(() => ViewModel.DisplayedHeight).WhenSourceChanges(() =>
            {
                _myHeightSlider.SliderRightText = ViewModel.DisplayedHeight;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedWeight).WhenSourceChanges(() =>
            {
                _myWeightSlider.SliderRightText = ViewModel.DisplayedWeight;
            }).AttachTo(_bindings);

            // The lifestyle and body mass index labels show the view model's display strings as
            // given.
            this.SetBinding(() => ViewModel.DisplayedLifestyleIndex).WhenSourceChanges(()=>
            {
                _lifestyleIndexTextView.Text = ViewModel.DisplayedLifestyleIndex;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedBodyMassIndex).WhenSourceChanges(() =>
            {
                _bodyMassIndexTextView.Text = ViewModel.DisplayedBodyMassIndex;
            }).AttachTo(_bindings);

            // Each warning flag shows or hides the warning icon on its matching slider.
            this.SetBinding(() => ViewModel.ISmokeWarning, false, false).WhenSourceChanges(() =>
            {
                _iSmokeSlider.WarningIconVisible = ViewModel.ISmokeWarning;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.IDrinkWarning, false, false).WhenSourceChanges(() =>
            {
                _iDrinkSlider.WarningIconVisible = ViewModel.IDrinkWarning;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.IEatHealthyWarning, false, false).WhenSourceChanges(() =>
            {
                _iEatSlider.WarningIconVisible = ViewModel.IEatHealthyWarning;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.HeightWarning, false, false).WhenSourceChanges(()=>
            {
                _myHeightSlider.WarningIconVisible = ViewModel.HeightWarning;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.WeightWarning, false, false).WhenSourceChanges(()=>
            {
                _myWeightSlider.WarningIconVisible = ViewModel.WeightWarning;
            }).AttachTo(_bindings);
        }
    }
}
