/*
 * Grid layout adapter that builds a new ProfileContainerGridItemView for each position of Items
 * and fills it with that GridItem. Count treats a null Items as empty.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views.GridLayout;

namespace Zalvenia.ElreRio.Droid.Screens.ProfileContainer
{
    class ProfileContainerGridLayout : GridLayoutAdapter
    {
        public IEnumerable<GridItem> Items { get; set; }

        public override int Count
        {
            get
            {
                return Items?.Count() ?? 0;
            }
        }

        public override View GetItemView(RowView container, int position)
        {
            var view = new ProfileContainerGridItemView(container.Context);
            // ElementAt indexes lists directly but walks any other sequence from its start for
            // each position.
            var item = Items.ElementAt(position);
            view.SetData(item);
            return view;
        }
    }
}
