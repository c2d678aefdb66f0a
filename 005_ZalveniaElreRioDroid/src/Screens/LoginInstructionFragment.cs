using Android.Views;
using Zalvenia.ElreRio.Core.Resources;
using System;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Login guide where Got it and Skip both go to the same next screen.
    /// </summary>
    public class LoginInstructionFragment : GeneralGuideFragment
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitViews();
        }

        private void InitViews()
        {
            SkipButton.Text = AppResources.Skip;
        }

        protected override void OnGotItButtonClick()
        {
            // Target 8, with false as the second argument; both buttons must stay in sync.
            Navigator.NavigateTo(8, false);
        }

        protected override void OnSkipButtonClick(object sender, EventArgs e)
        {
            Navigator.NavigateTo(8, false);
        }
    }
}
