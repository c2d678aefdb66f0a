/*
 * Shows one agent's personal and company details, with a header whose button navigates back and a
 * button that removes the agent. LoadData puts an Agent argument into the view model, hides the
 * remove button when that agent is not linked to the current customer, and then runs the view
 * model's load command. A binding on ViewModel.Agent sends each new non-null agent through
 * UpdateData, which copies its fields into the labelled detail rows. Each view is looked up by
 * resource id on first access and kept in a private field.
 */
using Android.Widget;
using Android.Support.V7.Widget;
using GalaSoft.MvvmLight.Helpers;
using Dorveza.Droid.Helpers;
using Android.Views;
using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Android.Graphics;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Screen built on the dynamic-header base, using QADetailsHeader as the header type and
    /// AgentDetailsViewModel as the view model type.
    /// </summary>
    public class AgentDetailsFragment : BaseFragmentWithDynamicHeader<Views.Headers.QADetailsHeader, AgentDetailsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_agent_details;

        protected override void LoadData(object arg)
        {
            // Calls the base first, so ViewModel.Agent is only replaced after the base has handled
            // the same argument.
            base.LoadData(arg);

            // Any argument that is not an Agent, including null, leaves ViewModel.Agent as it was.
            if(arg != null && arg is Agent)
                ViewModel.Agent = arg as Agent;

            // Requires ViewModel.Agent to be non-null here, from the argument or set earlier. This
            // code only ever hides the button and never makes it visible again.
            if (!ViewModel.Agent.IsLinkedToCurrentCustomer)            
                RemoveAgentButton.Visibility = ViewStates.Gone;            

            // Runs last, after the agent from the argument has been stored in the view model and
            // the button visibility decided.
            ViewModel.LoadDataCommand.Execute(null);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Titles and button text are set before the click handlers are attached.
            InitViews();
            InitEvent();
        }

        private void InitViews()
        {
            // Row and section titles come from localized resources. The values are filled later by
            // UpdateData.
            HeaderView.Title = AppResources.AgentDetailsHeader;

            FirstNameSectionItem.Title = AppResources.FirstName;
            LastNameSectionItem.Title = AppResources.LastName;
            IdNumberSectionItem.Title = AppResources.IDNumber;
            GenderSectionItem.Title = AppResources.Gender;
            RegulatorIdSectionItem.Title = AppResources.RegulatorID;
            EmailSectionItem.Title = AppResources.Email;
            OfficeAddressSectionItem.Title = AppResources.OfficeAddress;
            PhoneNumberSectionItem.Title = AppResources.PhoneNumber;
            NationalitySectionItem.Title = AppResources.Nationality;
            IntermediaryTypeSectionItem.Title = AppResources.IntermediaryType;
            CompanyNameSectionItem.Title = AppResources.CompanyName;
            CompanyWebsiteSectionItem.Title = AppResources.CompanyWebsite;
            RegistrationNumberSectionItem.Title = AppResources.RegistrationNumber;
            Priciple1SectionItem.Title = AppResources.Principle1;
            Priciple2SectionItem.Title = AppResources.Principle2;
            Priciple3SectionItem.Title = AppResources.Principle3;
            PersonalInfoSectionView.Title = AppResources.PersonalInfo;
            CompanyInfoSectionView.Title = AppResources.CompanyInfo;
            // The colour string is in #AARRGGBB form, so this gives a red with alpha 0x80, about
            // half transparent.
            RemoveAgentButton.SetTextColor(Color.ParseColor("#80FF0000"));
            RemoveAgentButton.Text = AppResources.ButtonRemoveAgent;
        }

        private void InitEvent()
        {
            // The header button only navigates back and does not touch the view model.
            HeaderView.OnItemButtonClicked += (sender, e) => { Navigator.GoBack(); };
            // The command receives no parameter, so it has to act on the agent held in the view
            // model.
            RemoveAgentButton.Click += (sender, e) => { ViewModel.RemoveAgentCommand.Execute(null); };
        }

        protected override void SetBindings()
        {
            // The callback runs whenever ViewModel.Agent changes. It skips null, so the rows keep
            // their last values. AttachTo stores the binding in the base class's _bindings list.
            this.SetBinding(() => ViewModel.Agent).WhenSourceChanges(() =>
            {
                if (ViewModel.Agent != null)
                    UpdateData(ViewModel.Agent);
            }).AttachTo(_bindings);
        }

        /// <summary>
        /// Copies the agent field by field into the rows. The only caller here is the Agent
        /// binding, so the rows follow the view model's latest agent.
        /// </summary>
        private void UpdateData(Agent agent)
        {
            FirstNameSectionItem.Value = agent.FirstName;
            LastNameSectionItem.Value = agent.LastName;
            // The ID number row shows agent.NRIC.
            IdNumberSectionItem.Value = agent.NRIC;
            GenderSectionItem.Value = agent.GenderText;
            RegulatorIdSectionItem.Value = agent.RegulatorId;
            EmailSectionItem.Value = agent.Email;
            OfficeAddressSectionItem.Value = agent.OfficeAddress;
            PhoneNumberSectionItem.Value = agent.PhoneNumber;

            // Nationality is not shown directly. Its string form and the localized
            // NationalitySingaporean text go to the view model, and the row shows whatever text it
            // returns.
            var nationalityValue = ViewModel.GetLocalizedNationalityValue(agent.Nationality.ToString(),
                AppResources.NationalitySingaporean);
            NationalitySectionItem.Value = nationalityValue;
            IntermediaryTypeSectionItem.Value = agent.IntermediaryTypeText;
            CompanyNameSectionItem.Value = agent.CompanyName;
            CompanyWebsiteSectionItem.Value = agent.CompanyWebsite;
            RegistrationNumberSectionItem.Value = agent.CompanyRegistrationNumber;
            Priciple1SectionItem.Value = agent.Principle1;
            Priciple2SectionItem.Value = agent.Principle2;
            Priciple3SectionItem.Value = agent.Principle3;
        }

        /// <summary>
        /// Each view property uses ?? to call FindViewById once and cache the result. If the lookup
        /// returns null, it is retried on the next access.
        /// </summary>
        protected SectionView PersonalInfoSectionView => _personalInfoSectionView ?? (_personalInfoSectionView = FindViewById<SectionView>(Resource.Id.personal_info_sectionview));
        protected SectionView CompanyInfoSectionView => _companyInfoSectionView ?? (_companyInfoSectionView = FindViewById<SectionView>(Resource.Id.company_info_sectionview));

        public SectionDetailsItem FirstNameSectionItem => _firstNameSectionItem ?? (_firstNameSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.first_name_sectiondetailsitem));
        public SectionDetailsItem LastNameSectionItem => _lastNameSectionItem ?? (_lastNameSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.last_name_sectiondetailsitem));
        public SectionDetailsItem IdNumberSectionItem => _idNumberSectionItem ?? (_idNumberSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.nric_sectiondetailsitem));
        public SectionDetailsItem GenderSectionItem => _genderSectionItem ?? (_genderSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.gender_sectiondetailsitem));
        public SectionDetailsItem RegulatorIdSectionItem => _regulatorIdSectionItem ?? (_regulatorIdSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.regulator_id_sectiondetailsitem));
        public SectionDetailsItem EmailSectionItem => _emailSectionItem ?? (_emailSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.email_sectiondetailsitem));
        public SectionDetailsItem OfficeAddressSectionItem => _officeAddressSectionItem ?? (_officeAddressSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.officeaddress_sectiondetailsitem));
        public SectionDetailsItem PhoneNumberSectionItem => _phoneNumberSectionItem ?? (_phoneNumberSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.phonenumber_sectiondetailsitem));
        public SectionDetailsItem NationalitySectionItem => _nationalitySectionItem ?? (_nationalitySectionItem = FindViewById<SectionDetailsItem>(Resource.Id.nationality_sectiondetailsitem));
        public SectionDetailsItem IntermediaryTypeSectionItem => _intermediaryTypeSectionItem ?? (_intermediaryTypeSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.intermediary_type_sectiondetailsitem));
        public SectionDetailsItem CompanyNameSectionItem => _companyNameSectionItem ?? (_companyNameSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.company_name_sectiondetailsitem));
        public SectionDetailsItem CompanyWebsiteSectionItem => _companyWebsiteSectionItem ?? (_companyWebsiteSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.company_website_sectiondetailsitem));
        public SectionDetailsItem RegistrationNumberSectionItem => _registrationNumberSectionItem ?? (_registrationNumberSectionItem = FindViewById<SectionDetailsItem>(Resource.Id.registration_no_sectiondetailsitem));
        public SectionDetailsItem Priciple1SectionItem => _priciple1SectionItem ?? (_priciple1SectionItem = FindViewById<SectionDetailsItem>(Resource.Id.principle_1_sectiondetailsitem));
        public SectionDetailsItem Priciple2SectionItem => _priciple2SectionItem ?? (_priciple2SectionItem = FindViewById<SectionDetailsItem>(Resource.Id.principle_2_sectiondetailsitem));
        public SectionDetailsItem Priciple3SectionItem => _priciple3SectionItem ?? (_priciple3SectionItem = FindViewById<SectionDetailsItem>(Resource.Id.principle_3_sectiondetailsitem));

        /// <summary>
        /// Looked up in LoadData and in both init methods, so it must be in the layout by the time
        /// those run.
        /// </summary>
        public AppCompatButton RemoveAgentButton => _removeAgentButton ?? (_removeAgentButton = FindViewById<AppCompatButton>(Resource.Id.remove_agent_button));

        /// <summary>
        /// Backing fields for the lazy view properties above. They stay null until first access.
        /// </summary>
        SectionView _personalInfoSectionView;
        SectionView _companyInfoSectionView;

        SectionDetailsItem _firstNameSectionItem;
        SectionDetailsItem _lastNameSectionItem;
        SectionDetailsItem _idNumberSectionItem;
        SectionDetailsItem _genderSectionItem;
        SectionDetailsItem _regulatorIdSectionItem;
        SectionDetailsItem _emailSectionItem;
        SectionDetailsItem _officeAddressSectionItem;
        SectionDetailsItem _phoneNumberSectionItem;
        SectionDetailsItem _nationalitySectionItem;
        SectionDetailsItem _intermediaryTypeSectionItem;
        SectionDetailsItem _companyNameSectionItem;
        SectionDetailsItem _companyWebsiteSectionItem;
        SectionDetailsItem _registrationNumberSectionItem;
        SectionDetailsItem _priciple1SectionItem;
        SectionDetailsItem _priciple2SectionItem;
        SectionDetailsItem _priciple3SectionItem;

        AppCompatButton _removeAgentButton;
    }
}
