/*
 * Guide screen whose skip button is labelled from AppResources.Skip; both the got-it and skip
 * actions navigate to the Main screen the same way.
 */
using Android.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Resources;
using System;

namespace Zalvenia.ElreRio.Droid.Screens
{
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
            // Target Main, with false as the second argument; both buttons must stay in sync.
            Navigator.NavigateTo((int)ScreenKey.Main, false);
        }

        /// <summary>
        /// Same call as the got-it handler, so skipping and finishing the guide lead to the same
        /// place.
        /// </summary>
        protected override void OnSkipButtonClick(object sender, EventArgs e)
        {
            Navigator.NavigateTo((int)ScreenKey.Main, false);
        }
    }
}
