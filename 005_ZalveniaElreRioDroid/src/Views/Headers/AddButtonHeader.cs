/*
 * Common header whose buttons are added on demand. ShowAddButton puts an add icon on the right and
 * reports taps through OnItemButtonClicked. ShowGuideLineButton puts an info icon on the left and
 * calls the action the caller passes in.
 */
namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    using System;
    using System.Collections.Generic;
    using Android.Content;
    using Android.Support.V7.Widget;
    using Zalvenia.ElreRio.Core;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;

    public class AddButtonHeader : CommonHeader
    {
        /// <summary>
        /// Hold the most recently created items; each Show call overwrites them.
        /// </summary>
        ZalveniaHeaderItem _addButton;
        ZalveniaHeaderItem _guideLineButton;

        public AddButtonHeader(Context context) : base(context)
        {
        }

        public event EventHandler<ScreenKey> OnItemButtonClicked;

        /// <summary>
        /// Each call builds a new button and replaces the right items. The add button always
        /// reports ScreenKey.None.
        /// </summary>
        public void ShowAddButton()
        {
            _addButton = ZalveniaHeaderItem.CreateImageButton(Context, Resource.Drawable.ic_add2,
               () =>
               {
                   OnItemButtonClicked?.Invoke(this, ScreenKey.None);
               });

            var rightHeaderItems = new List<ZalveniaHeaderItem> { _addButton };
            SetRightItems(rightHeaderItems);
        }

        /// <summary>
        /// Each call replaces the left items with a new info item. A null action gives a button
        /// that does nothing on tap.
        /// </summary>
        public void ShowGuideLineButton(Action OnPressGuideLineButton)
        {
            _guideLineButton = ZalveniaHeaderItem.CreateImageButton(Context, Resource.Drawable.ic_infor,
                   OnPressGuideLineButton);

            var leftHeaderItems = new List<ZalveniaHeaderItem> { _guideLineButton };
            SetLeftItems(leftHeaderItems);
        }
    }
}
