/*
 * Shows a dismissible popup with a clinic's name, address and a formatted date and time, closed by
 * its OK button or by a tap outside. LoadContent stores the values in fields, and OnCreateView
 * copies them into the inflated text views. LoadContent must therefore be called before the
 * dialog's view is created, and later calls do not update a dialog already on screen.
 */
using Android.OS;
using Android.Support.V4.App;
using Zalvenia.ElreRio.Droid.Helper;
using System;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Views.CustomDialog
{
    public class CheckInClinicDialog : DialogFragment
    {
        public static readonly String TAG = "CHECKIN_DIALOG";
       
        public bool IsShowPinCodeContent = true;
        string _name, _address, _registerNumber;
        private Button OKButton;
        private TextView _tvName, _tvAddress, _tvRegisterNumber;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The title feature is requested before the view is returned, while the dialog's
            // content has not been set yet.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.SetCanceledOnTouchOutside(true);

            var view = inflater.Inflate(Resource.Layout.CheckInClinicDialog, container);

            OKButton = view.FindViewById<Button>(Resource.Id.OKButton3);
            _tvName = view.FindViewById<TextView>(Resource.Id.tvClinicName);
            _tvAddress = view.FindViewById<TextView>(Resource.Id.tvAddress);
            _tvRegisterNumber = view.FindViewById<TextView>(Resource.Id.tvRegisterNumber);

            _tvName.Text = _name;
            _tvAddress.Text = _address;
            _tvRegisterNumber.Text = _registerNumber;
            OKButton.Text = "OK";
            
            InitEvents();
            return view;

        }

        /// <summary>
        /// A null dateTime leaves the third line empty. The "/" and ":" in the pattern are replaced
        /// by the current culture's date and time separators.
        /// </summary>
        public void LoadContent(string registrationId = "", string clinicName="", string clinicAddress="", DateTime? dateTime = null)
        {
            _name = clinicName;
            _address = clinicAddress;
            // Day/month/year with 24-hour hour. After the colon are the minutes.
            _registerNumber = dateTime == null ? string.Empty : dateTime.Value.ToString("dd/MM/yyyy HH:mm");
        }

        private void InitEvents()
        {
            OKButton.Click += OkButtonClick;
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // Dismisses the underlying Dialog directly, rather than going through DialogCreator.
            Dialog.Dismiss();
        }
    }
}
