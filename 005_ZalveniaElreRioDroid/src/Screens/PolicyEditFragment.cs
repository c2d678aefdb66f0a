/*
 * Android fragment for editing the additional description of one policy, shown under a header with
 * a back button and a submit button. The policy passed to the constructor supplies the initial
 * text in LoadData and the id used on submit. Views are looked up lazily and cached, and setup
 * styles the edit text before the header items are added. Submitting builds a
 * PolicyEditationRecord from the policy id and the current text and hands it to the view model.
 * Back asks the view model to navigate back.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PolicyEditFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, PolicyEditViewModel>
    {
        private Policy _policy;
        public PolicyEditFragment(Policy policy)
        {
            _policy = policy;
        }
        #region Properties

        protected override int LayoutResource => Resource.Layout.fragment_policyremark;

        private SectionView _additionalDescriptionSectionView;

        /// <summary>
        /// Found on first access and cached in the field. Because of the ?? operator, a null result
        /// is looked up again on the next read.
        /// </summary>
        public SectionView AdditionalDescriptionSectionView => _additionalDescriptionSectionView ?? (_additionalDescriptionSectionView = FindViewById<SectionView>(Resource.Id.PolicyEditFragment_AdditionalDescriptionSectionView));

        private AppCompatEditText _additionalDescriptionEditText;

        public AppCompatEditText AdditionalDescriptionEditText => _additionalDescriptionEditText ?? (_additionalDescriptionEditText = FindViewById<AppCompatEditText>(Resource.Id.PolicyEditFragment_AdditionalDescriptionEditText));

        #endregion Properties

        #region Initializations

        protected override void OnCreatedView(Android.Views.LayoutInflater inflater)
        {
            Initialize(inflater.Context);
        }

        private void Initialize(Context context)
        {
            InitViews(context);
            InitHeader(context);
        }

        private void InitHeader(Context context)
        {
            HeaderView.Title = AppResources.RemarkPolicy;
            ZalveniaHeaderItem backItem = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.til_back_button, OnBackButtonClicked);
            List<ZalveniaHeaderItem> backItems = new List<ZalveniaHeaderItem> { backItem };
            HeaderView.SetLeftItems(backItems);

            ZalveniaHeaderItem saveItem = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.submit, OnSubmitButtonClicked);
            List<ZalveniaHeaderItem> saveItems = new List<ZalveniaHeaderItem> { saveItem };
            HeaderView.SetRightItems(saveItems);
        }

        /// <summary>
        /// Reads the edit text at click time, so whatever the user has typed is sent. No binding
        /// holds the value.
        /// </summary>
        protected virtual void OnSubmitButtonClicked()
        {
            PolicyEditationRecord updatePolicyRecord = new PolicyEditationRecord()
            {
                PolicyId = _policy.PolicyId,
                AdditionalDescription = AdditionalDescriptionEditText.Text
            };
            ViewModel.UpdatePolicy(updatePolicyRecord);
        }

        protected virtual void OnBackButtonClicked()
        {
            ViewModel.NavigateBack();
        }

        private void InitViews(Context context)
        {
            AdditionalDescriptionSectionView.Title = AppResources.AdditionalDescription;
            AdditionalDescriptionEditText.WithMultipleLineDescriptionStyle();
            // Lets the field take focus on touch so it can be edited.
            AdditionalDescriptionEditText.FocusableInTouchMode = true;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // A null policy leaves the field as laid out; otherwise the stored description is
            // shown.
            if (_policy != null)
                AdditionalDescriptionEditText.Text = _policy.AdditionalDescription;
        }

        #endregion Initializations

        #region Databinding

        /// <summary>
        /// No bindings are set: the text is written directly in LoadData and read directly on
        /// submit.
        /// </summary>
        protected override void SetBindings()
        {
        }
        #endregion Databinding
    }
}
