/*
 * Adapter for a check box group of vehicle answers, with one DoubleLineCheckBox per
 * VehicleAnswerJson in Data. Each box shows the plate number as its main text and the model and
 * make below it, and takes its tick from IsChosen. Checking or unchecking an item only asks that
 * box to update its data. Count treats a null Data as empty.
 */
using System.Linq;
using Android.Content;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public class VehicleOptionsCheckBoxGroupAdapter : CheckBoxGroupAdapter<VehicleAnswerJson>
    {
        public override int Count
        {
            get
            {
                return Data?.Count() ?? 0;
            }
        }

        public VehicleOptionsCheckBoxGroupAdapter(Context context)
            : base(context)
        {
        }

        public override CheckBoxGroupItem GetItem(CheckBoxGroup parent, int position)
        {
            var view = new DoubleLineCheckBox(Context);
            // A new view is built on every call; ElementAt indexes lists directly and walks other
            // sequences from their start.
            var currentItem = Data.ElementAt(position);
            view.MainText = currentItem.Detail.PlateNumber;
            // Model comes before make, joined by one space: model "M" and make "K" give "M K". A
            // null part concatenates as empty, leaving only the space on that side.
            view.SubText = currentItem.Detail.VehicleModel + " " + currentItem.Detail.VehicleMake;
            view.IsSelected = currentItem.IsChosen;
            return view;
        }

        public override void Checked(CheckBoxGroupItem item, int position)
        {
            // Only boxes built by GetItem may be passed, since the as cast yields null for any
            // other item type.
            var view = item as DoubleLineCheckBox;
            view.UpdateData();
        }

        public override void Unchecked(CheckBoxGroupItem item, int position)
        {
            // Unchecking takes the same path as checking; the box itself holds the selection state
            // it updates from.
            var view = item as DoubleLineCheckBox;
            view.UpdateData();
        }
    }
}
