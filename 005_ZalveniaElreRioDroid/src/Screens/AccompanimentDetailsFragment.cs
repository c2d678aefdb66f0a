/*
 * Shows one accompaniment record (first and last name, NRIC, mobile, email, relationship) in a
 * sub-tab page and lets the user add, edit or delete it. The view model's CurrentAccompaniment
 * drives the screen: a binding switches between the no-record panel with its add button and the
 * filled-in field values. The record is fetched through GetAccompanimentCommand when the tab
 * loads, when the base class asks for data and when the user navigates back here. Views are looked
 * up lazily from RootView, so InitControl and Decorate only run after the base class has built the
 * view.
 */
using Android.App;
using Android.OS;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using GalaSoft.MvvmLight.Helpers;
using System;
using Android.Widget;
using Dorveza.Droid.Views;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Droid.Views;
using Android.Graphics;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AccompanimentDetailsFragment : BaseFragment<AccompanimentDetailsViewModel>, ISubTabPage
    {
        public AccompanimentDetailsFragment()
        {
        }

        /// <summary>
        /// Runs the base back handling first and then fetches the record again. This way any change
        /// made on the add or edit screens opened from this page shows up on return.
        /// </summary>
        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            ViewModel.GetAccompanimentCommand.Execute(null);
        }

        protected override int LayoutResource => Resource.Layout.frm_accompaniment_details;

        /// <summary>
        /// The base call comes first because it provides RootView, which every lazy view property
        /// below reads. Fonts and colours are then applied (InitControl) before the texts are set
        /// (Decorate).
        /// </summary>
        protected override void OnCreatedView(Android.Views.LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            InitControl();
            Decorate();
        }

        /// <summary>
        /// Each handler added here has a matching removal in UnregisterEvents. Adding one without
        /// removing it would attach it twice if registration runs again, so one click would fire
        /// two actions.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            BtnAddTrusted.Click += BtnAddTrusted_Click;
            BtnRight.Click += BtnRight_Click;
            BtnEdit.Click += BtnEdit_Click;
            BtnDelete.Click += BtnDelete_Click;
        }

        /// <summary>
        /// Deletion goes straight to the view model. The screen changes only if
        /// CurrentAccompaniment then changes and the binding in SetBindings fires.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            ViewModel.DeleteAccompaniment();
        }

        private void BtnEdit_Click(object sender, EventArgs e)
        {
            ViewModel.NavigateToEditTrustedIndividualCommand.Execute(null);
        }

        /// <summary>
        /// The "!" button set up in Decorate shows the accompaniment note through the view model's
        /// dialog service, with an empty string as the second argument.
        /// </summary>
        private void BtnRight_Click(object sender, EventArgs e)
        {
            ViewModel.DialogService.ShowMessage(AppResources.AccompanimentNote, string.Empty);
        }

        /// <summary>
        /// Mirrors RegisterEvents handler for handler, so once events are removed the buttons hold
        /// no reference to this fragment.
        /// </summary>
        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            BtnAddTrusted.Click -= BtnAddTrusted_Click;
            BtnRight.Click -= BtnRight_Click;
            BtnEdit.Click -= BtnEdit_Click;
            BtnDelete.Click -= BtnDelete_Click;
        }

        private void BtnAddTrusted_Click(object sender, EventArgs e)
        {
            ViewModel.NavigateToAddTrustedIndividualCommand.Execute(null);
        }

        /// <summary>
        /// Sets all the static texts: the header title, the "!" info button, the six field captions
        /// from AppResources, and the add, edit and delete buttons. Only the add button gets the
        /// configured main colour as its background.
        /// </summary>
        void Decorate()
        {
            TxtTitle.Text = (string)AppResources.AccompanimentTitle;
            BtnRight.Text = "!";

            FristNameTitle.Text = (string)AppResources.FirstName;
            LastNameTitle.Text = (string)AppResources.LastName;
            NricTitle.Text = (string)AppResources.NRIC;
            MobileTitle.Text = (string)AppResources.MobilePhone;
            EmailTitle.Text = (string)AppResources.EmailAddress;
            RelationshipTitle.Text = (string)AppResources.Relationship;

            BtnAddTrusted.Text = AppResources.ButtonAddTrusted;
            BtnAddTrusted.SetBackgroundColor(Dorveza.Droid.Helpers.ColorUtils.FromHex(App.Instance.Configs.MainColor1, 255));

            BtnEdit.Text = "Edit";
            BtnDelete.Text = "Delete";
        }

        /// <summary>
        /// The only binding. Whenever CurrentAccompaniment changes, the no-record panel and the add
        /// button are visible only when it is null, so a record can be added only while none
        /// exists. For example, null makes both Visible, while a loaded record makes both Gone and
        /// fills in the fields.
        /// </summary>
        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding(() => ViewModel.CurrentAccompaniment)
                .WhenSourceChanges(() =>
                {
                    bool isExist = ViewModel.CurrentAccompaniment != null;
                    ViewNoRecord.Visibility = isExist ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
                    BtnAddTrusted.Visibility = isExist ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;

                    SetData(ViewModel.CurrentAccompaniment);
                }));
        }

        /// <summary>
        /// Copies the six record fields into their content views. On null nothing is written, so
        /// the content views keep whatever text they held before.
        /// </summary>
        void SetData(Accompaniment data)
        {
            if (data != null)
            {
                FristNameContent.Text = data.FirstName;
                LastNameContent.Text = data.LastName;
                NricContent.Text = data.NRIC;
                EmailContent.Text = data.Email;
                MobileContent.Text = data.PhoneNumber;
                RelationshipContent.Text = data.Relationship;
            }
        }

        /// <summary>
        /// Field captions use the regular font and field values the semibold one. The header title
        /// and the info button also use semibold, and the info button's text is black.
        /// </summary>
        void InitControl()
        {
            TxtTitle.Typeface = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf");
            BtnRight.Typeface = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf");
            BtnRight.SetTextColor(Color.Black);

            FristNameTitle.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
            FristNameContent.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf"), Android.Graphics.TypefaceStyle.Normal);

            LastNameTitle.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
            LastNameContent.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf"), Android.Graphics.TypefaceStyle.Normal);

            NricTitle.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
            NricContent.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf"), Android.Graphics.TypefaceStyle.Normal);

            MobileTitle.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
            MobileContent.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf"), Android.Graphics.TypefaceStyle.Normal);

            EmailTitle.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
            EmailContent.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf"), Android.Graphics.TypefaceStyle.Normal);

            RelationshipTitle.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
            RelationshipContent.SetTypeface(TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf"), Android.Graphics.TypefaceStyle.Normal);
        }

        /// <summary>
        /// Called through ISubTabPage when the tab loads. It triggers the same fetch as LoadData
        /// and OnNavigateBack.
        /// </summary>
        public void OnLoadData()
        {
            ViewModel.GetAccompanimentCommand.Execute(null);
        }

        /// <summary>
        /// Left empty, so becoming visible triggers no reload.
        /// </summary>
        public void OnVisible()
        {
        }

        /// <summary>
        /// The argument is ignored; every load fetches the current record again.
        /// </summary>
        protected override void LoadData(object arg)
        {
            ViewModel.GetAccompanimentCommand.Execute(null);
        }

        /// <summary>
        /// Each view property looks up its view in RootView on first use and caches it. If the id
        /// is not found, the null result is not kept, so the lookup runs again on the next access.
        /// </summary>
        RelativeLayout _headerView;
        public RelativeLayout HeaderView => _headerView ?? (_headerView = RootView.FindViewById<RelativeLayout>(Resource.Id.header));

        AppCompatTextView _txtTitle;
        public AppCompatTextView TxtTitle => _txtTitle ?? (_txtTitle = RootView.FindViewById<AppCompatTextView>(Resource.Id.txt_title));

        Button _btnRight;
        public Button BtnRight => _btnRight ?? (_btnRight = RootView.FindViewById<Button>(Resource.Id.btn_right));

        TextView _fristNameTitle;
        public TextView FristNameTitle => _fristNameTitle ?? (_fristNameTitle = RootView.FindViewById<TextView>(Resource.Id.FristName_Title));

        TextView _fristNameContent;
        public TextView FristNameContent => _fristNameContent ?? (_fristNameContent = RootView.FindViewById<TextView>(Resource.Id.FristName_Content));

        TextView _lastNameTitle;
        public TextView LastNameTitle => _lastNameTitle ?? (_lastNameTitle = RootView.FindViewById<TextView>(Resource.Id.LastName_Title));

        TextView _lastNameContent;
        public TextView LastNameContent => _lastNameContent ?? (_lastNameContent = RootView.FindViewById<TextView>(Resource.Id.LastName_Content));

        TextView _nricTitle;
        public TextView NricTitle => _nricTitle ?? (_nricTitle = RootView.FindViewById<TextView>(Resource.Id.NRIC_Title));

        TextView _nricContent;
        public TextView NricContent => _nricContent ?? (_nricContent = RootView.FindViewById<TextView>(Resource.Id.NRIC_Content));

        TextView _mobileTitle;
        public TextView MobileTitle => _mobileTitle ?? (_mobileTitle = RootView.FindViewById<TextView>(Resource.Id.Mobile_Title));

        TextView _mobileContent;
        public TextView MobileContent => _mobileContent ?? (_mobileContent = RootView.FindViewById<TextView>(Resource.Id.Mobile_Content));

        TextView _emailTitle;
        public TextView EmailTitle => _emailTitle ?? (_emailTitle = RootView.FindViewById<TextView>(Resource.Id.Email_Title));

        TextView _emailContent;
        public TextView EmailContent => _emailContent ?? (_emailContent = RootView.FindViewById<TextView>(Resource.Id.Email_Content));

        TextView _relationshipTitle;
        public TextView RelationshipTitle => _relationshipTitle ?? (_relationshipTitle = RootView.FindViewById<TextView>(Resource.Id.Relationship_Title));

        TextView _relationshipContent;
        public TextView RelationshipContent => _relationshipContent ?? (_relationshipContent = RootView.FindViewById<TextView>(Resource.Id.Relationship_Content));

        LinearLayout _viewNoRecord;
        public LinearLayout ViewNoRecord => _viewNoRecord ?? (_viewNoRecord = RootView.FindViewById<LinearLayout>(Resource.Id.view_no_record));

        AppCompatButton _btnAddTrusted;
        public AppCompatButton BtnAddTrusted => _btnAddTrusted ?? (_btnAddTrusted = RootView.FindViewById<AppCompatButton>(Resource.Id.btn_add_trusted));

        AppCompatButton _btnEdit;
        public AppCompatButton BtnEdit => _btnEdit ?? (_btnEdit = RootView.FindViewById<AppCompatButton>(Resource.Id.btn_edit));

        AppCompatButton _btnDelete;
        public AppCompatButton BtnDelete => _btnDelete ?? (_btnDelete = RootView.FindViewById<AppCompatButton>(Resource.Id.btn_delete));
    }
}
