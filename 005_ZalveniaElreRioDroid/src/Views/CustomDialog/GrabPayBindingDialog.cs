/*
 * Shows a popup with a fixed message from AppResources and two buttons that a tap outside cannot
 * close. OK only raises OnClose, so closing the dialog on that path is up to the callback, while
 * the other button hands this fragment to DialogCreator.Hide.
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
    public class GrabPayBindingDialog : DialogFragment
    {
        public static readonly String TAG = "GRAB_DIALOG";
        public string Title;
        public string Content;
        public string CancelButtonText;
        public string SubContent;
        public bool IsShowPinCodeContent = true;
        private Button OKButton;
        private Button  BindingLaterButton;

        private TextView ContentTextView;

        public Action OnClose { get; set; } 

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            // Taps outside do not close it, so the two buttons' handlers are the visible ways out.
            Dialog.SetCanceledOnTouchOutside(false);

            var view = inflater.Inflate(Resource.Layout.GrabPayBindingDialogFragment, container);

            OKButton = view.FindViewById<Button>(Resource.Id.OKButton1);
            BindingLaterButton = view.FindViewById<Button>(Resource.Id.BindingLaterButton1);

            ContentTextView = view.FindViewById<TextView>(Resource.Id.MessageTextView9);

            // The message text comes from AppResources, not from the Content field.
            ContentTextView.Text = AppResources.GrabPopUpText;
            OKButton.Text = "OK";
            
            InitEvents();
            return view;
        }

        private void InitEvents()
        {
            OKButton.Click += OkButtonClick;
            BindingLaterButton.Click += BindingLaterButton_Click;
        }

        private void BindingLaterButton_Click(object sender, EventArgs e)
        {
            // Passes this fragment itself, so the helper acts on this dialog instance rather than
            // on its Dialog.
            DialogCreator.Hide(this);
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // The dialog does not dismiss itself here; with no OnClose set, tapping OK does
            // nothing.
            OnClose?.Invoke();
        }
    }
}
