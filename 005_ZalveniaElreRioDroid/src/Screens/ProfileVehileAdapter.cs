/*
 * Feeds Vehicle items to a sub-header recycler adapter. GetItemViewHolder inflates
 * item_profile_vehicle rows into ProfileVehicleViewHolder instances, and BindItemViewHolder hands
 * each row its vehicle through UpdateData.
 */
using System.Linq;

using Android.Views;
using Android.Support.V7.Widget;

using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Core.Models;

using Top.Defaults.Drawabletoolbox;
using Android.Content;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfileVehileAdapter : BaseSubHeaderRecyclerViewAdapter<Vehicle>
    {
        #region Settor

        public ProfileVehileAdapter(INavigator navigator, Context ctx) : base(ctx)
        {
        }

        #endregion

        #region Methods

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            // Items always come from the first section of Data and use only the row index; for Row
            // 2 this is that section's third vehicle.
            var item = Data.ElementAt(0).Items.ElementAt(position.Row);

            // The as-cast gives null for any other holder type, and the next call would then
            // throw; this relies on GetItemViewHolder creating only this type.
            var viewHolder = holder as ProfileVehicleViewHolder;

            viewHolder.UpdateData(item);
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false for attachToRoot uses parent only for layout parameters and leaves
            // attaching the row to the RecyclerView.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_profile_vehicle, parent, false);

            var viewHolder = new ProfileVehicleViewHolder(itemView);

            return viewHolder;
        }

        #endregion
    }
}
