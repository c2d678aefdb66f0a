/*
 * Shows a list of agents from the current search. Each row is an AddAgentViewHolder that gets one
 * Agent per bind. The holder is built with the owning fragment and the adapter's Navigator. The
 * fragment replaces Items and then asks for a redraw.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
	public class AddAgentAdapter : RecyclerView.Adapter
    {
        #region Fields
        /// <summary>
        /// The owning fragment is passed to every view holder, which uses its FragmentManager to
        /// show the referral dialog.
        /// </summary>
        AddAgentFragment _fcontainer;
       
        #endregion Fields

        #region Constructor/Destructor
        public AddAgentAdapter(AddAgentFragment fcontainer)
        {
            _fcontainer = fcontainer;
        }

		#endregion Constructor/Destructor

		#region Properties
		/// <summary>
		/// Replaced as a whole list by the fragment, which then calls NotifyDataSetChanged; setting
		/// this alone does not redraw the rows.
		/// </summary>
		public List<Agent> Items{ get; set; }
        public bool IsSearch { get; set; }
        public INavigator Navigator { get; set; }

        /// <summary>
        /// A null list counts as zero rows, so the adapter can be attached before any search has
        /// returned.
        /// </summary>
        public override int ItemCount
        {
            get 
            {
                if (Items != null)
                {
                    return Items.Count;
                }

                return 0;
            }
        }
        #endregion Properties

        #region Data Binding
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
			var item = holder as AddAgentViewHolder;
            // Indexes Items directly, so position must stay below Items.Count; this holds as long
            // as Items is only replaced before a NotifyDataSetChanged.
            var data = Items[position];
            item.UpdateData(data);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_add_agent, parent, false);

            // Navigator is copied when the holder is created, so changing the adapter's Navigator
            // later does not reach holders that already exist.
            AddAgentViewHolder vh = new AddAgentViewHolder(itemView, _fcontainer)
            {
                Navigator = Navigator
            };
             
            return vh;
        }
        #endregion Data Binding
    }
}
