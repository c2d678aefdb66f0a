/*
 * Adapts a list of SimpleAnswerJson answers for a CheckBoxGroup. Each position becomes a
 * CustomizableValueCheckBox or a SingleLineCheckBox, depending on whether the answer's detail is
 * customizable. The group calls GetItem to build items, and calls Checked or Unchecked when an
 * item toggles. Only single-line items have their icon redrawn here, because the customizable item
 * receives the whole answer object instead of a title and a selected flag.
 */
using System.Linq;
using Android.Content;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public class BasicOptionsCheckBoxGroupAdapter : CheckBoxGroupAdapter<SimpleAnswerJson>
    {
        /// <summary>
        /// A null Data list reports zero items, so the group builds nothing until Data is assigned.
        /// </summary>
        public override int Count => Data == null ? 0 : Data.Count();

        public BasicOptionsCheckBoxGroupAdapter(Context context) : base(context)
        {
        }

        public override CheckBoxGroupItem GetItem(CheckBoxGroup parent, int position)
        {
            var item = Data.ElementAt(position);

            CheckBoxGroupItem result = null;
            // Customizable answers hand the entire answer to the view. Others pass only the detail
            // text and the initial selection taken from IsChosen.
            if (item.Detail.Customizable)
            {
                var checkbox = new CustomizableValueCheckBox(Context)
                {
                    Data = item
                };
                result = checkbox;
            }
            else
            {
                var checkbox = new SingleLineCheckBox(Context)
                {
                    Title = item.Detail.Text,
                    IsSelected = item.IsChosen
                };
                result = checkbox;
            }

            return result;
        }

        public override void Checked(CheckBoxGroupItem item, int position)
        {
            var answer = Data.ElementAt(position);
            // Customizable items are left to their own view; only single-line items get their icon
            // repainted from their current IsSelected state.
            if (!answer.Detail.Customizable)
            {
                var oldCheckbox = item as SingleLineCheckBox;
                oldCheckbox.UpdateData();
            }            
        }

        public override void Unchecked(CheckBoxGroupItem item, int position)
        {
            var answer = Data.ElementAt(position);
            if (!answer.Detail.Customizable)
            {
                var oldCheckbox = item as SingleLineCheckBox;
                oldCheckbox.UpdateData();
            }
        }
    }
}
