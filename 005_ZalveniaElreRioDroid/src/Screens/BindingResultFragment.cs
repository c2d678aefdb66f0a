/*
 * Shows the outcome of binding GrabPay: ViewModel.BindingMessage is bound into the message label,
 * and each OnStart calls ViewModel.GetGrabPayStatus and attaches CloseResultCommand to the Done
 * button at most once per button view.
 */
using Android.OS;
using Android.Widget;
using Android.Views;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class BindingResultFragment : BaseFragmentWithDynamicHeader<CommonHeader, BindingResultViewModel>
    {
        private View _btnDone;
        private TextView _lblMessage;
        /// <summary>
        /// Remembers which Done button instance already has the command, so a recreated view (a new
        /// _btnDone) is detected and wired again.
        /// </summary>
        private View _commandView;

        protected override int LayoutResource => Resource.Layout.FragmentBindingResult;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _btnDone    = view.FindViewById(Resource.Id.btn_done);
            _lblMessage = view.FindViewById<TextView>(Resource.Id.lbl_message);
        }

        public override void OnStart()
        {
            base.OnStart();

            // The command is set in OnStart, once for each created view of the button.
            if (_commandView != _btnDone)
            {
                _btnDone.SetCommand("Click", ViewModel.CloseResultCommand);
                _commandView = _btnDone;
            }

            // Runs on every start, not only the first.
            ViewModel.GetGrabPayStatus();
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.BindingMessage, () => _lblMessage.Text)
                .AttachTo(_bindings);
        }
    }
}
