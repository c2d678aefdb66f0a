/*
 * Adapts a list of BeneficiaryAnswerJson answers for a CheckBoxGroup. Every position gets a
 * SingleLineCheckBox titled with the answer detail's Title and preselected from IsChosen. On each
 * check or uncheck, the item's icon is redrawn from whatever IsSelected holds at that moment.
 */
using System.Linq;
using Android.Content;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public class BeneficiaryOptionsCheckBoxGroupAdapter : CheckBoxGroupAdapter<BeneficiaryAnswerJson>
    {
        /// <summary>
        /// A null Data list counts as zero items.
        /// </summary>
        public override int Count => Data == null ? 0 : Data.Count();

        public BeneficiaryOptionsCheckBoxGroupAdapter(Context context) : base(context)
        {
        }

        public override CheckBoxGroupItem GetItem(CheckBoxGroup parent, int position)
        {
            var checkbox = new SingleLineCheckBox(Context);
            var vehicleAnswer = Data.ElementAt(position);
            checkbox.Title = vehicleAnswer.Detail.Title;
            checkbox.IsSelected = vehicleAnswer.IsChosen;
            return checkbox;
        }

        public override void Checked(CheckBoxGroupItem item, int position)
        {
            var oldCheckbox = item as SingleLineCheckBox;
            oldCheckbox.UpdateData();
        }

        public override void Unchecked(CheckBoxGroupItem item, int position)
        {
            var oldCheckbox = item as SingleLineCheckBox;
            oldCheckbox.UpdateData();
        }
    }
}
