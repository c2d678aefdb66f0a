/*
 * Runs the general guide pager as the first-run instruction screen, records that instructions were
 * shown, and sends both skip and the final Next press to the account screen instead of going back.
 */
using System;
using Android.Views;
using Dorveza.Droid.Definition.Attributes;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [BackStackRoot]
    public class FirstInstructionFragment : GeneralGuideFragment
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitViews();
        }

        private void InitViews()
        {
            SkipButton.Text = AppResources.Skip;

            // The flag is set as soon as the views are built, so it holds even if the user leaves
            // before the last page.
            AppData.Instance.HasShowedInstructions = true;
        }

        protected override void OnGotItButtonClick()
        {
            Navigator.NavigateTo((int)ScreenKey.Account, false);
        }

        protected override void OnSkipButtonClick(object sender, EventArgs e)
        {
            Navigator.NavigateTo((int)ScreenKey.Account, false);
        }
    }
}
