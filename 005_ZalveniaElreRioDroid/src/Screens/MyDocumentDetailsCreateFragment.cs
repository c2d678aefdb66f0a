/*
 * Uses the shared document details screen to create a new document. The remove button is hidden
 * once the base has set up its views.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyDocumentDetailsCreateFragment : MyDocumentDetailsFragment<DocumentCreateViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            RemoveButton.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Does not call the base SetBindings. The only binding here fills the agent picker
        /// whenever AgentList becomes non-null.
        /// </summary>
        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.AgentList).WhenSourceChanges(() =>
            {
                if (ViewModel.AgentList != null)
                    PageAgentContentView.Agents = ViewModel.AgentList;
            }).AttachTo(_bindings);
        }
    }
}
