/*
 * Fills the quote request edit screen from the request passed in and keeps the second page's agent
 * selection and note in step with the view model.
 */
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.Headers;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuoteRequestEditFragment : QuoteRequestBaseFragment<QuoteRequestEditViewModel, Core.Models.QuoteRequest>
    {
        protected override void LoadData(object arg)
        {
            if (arg != null)
            {
                // The header and view model are only set when an argument is passed.
                var item = arg as Core.Models.QuoteRequest;
                HeaderView.ProductName = item.ProductCategory;
                ViewModel.QuoteRequestId = item.QuoteRequestId;
                // The id is stored before the fetch, which loads the request's details by that id.
                ViewModel.GetData(item.QuoteRequestId);
            }
        }

        protected override void SetBindings()
        {
            base.SetBindings();
            this.SetBinding(() => ViewModel.SelectedAgentIds)
              .WhenSourceChanges(() =>
              {
                  // The agent selection is copied to the page only when it holds at least one id.
                  // A null or empty list leaves the page's current selection as it is.
                  if (ViewModel.SelectedAgentIds != null && ViewModel.SelectedAgentIds.Count() > 0)
                  {
                      Page2ContentView.SelectedAgentIds = ViewModel.SelectedAgentIds;
                  }
              })
              .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.AdditionalNote)
              .WhenSourceChanges(() =>
              {
                  // The note is copied on every change, including null.
                  Page2ContentView.AdditionNote = ViewModel.AdditionalNote;
              })
              .AttachTo(_bindings);
        }
    }
}
