/*
 * Adds a membership icon on the left of the common header when at least one of the membership
 * card, profile or my-insurance features is enabled in the app configs. Tapping it raises
 * OnMembershipButtonClicked with this header as sender and null arguments.
 */
namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    using System;
    using System.Collections.Generic;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Dorveza.Droid.Helpers;
    using Zalvenia.ElreRio.Core.Definition;
    using Zalvenia.ElreRio.Core.Resources;
    using Android.Support.V7.Widget;

    public class MembershipHeader : CommonHeader
    {
        // Event cho sự kiện nút Membership được nhấn
        public event EventHandler OnMembershipButtonClicked;

        public MembershipHeader(Context context) : base(context)
        {
            Initialize();
        }

        private void Initialize()
        {
            // With all three features off, no left item is added here.
            if (App.Instance.Configs.IsFeatureEnabled(FeatureConstant.MembershipCard) || App.Instance.Configs.IsFeatureEnabled(FeatureConstant.Profile) || App.Instance.Configs.IsFeatureEnabled(FeatureConstant.MyInsurance))
            {
                var btnMember = ZalveniaHeaderItem.CreateImageButton(context: Context, imageResourceId: Resource.Drawable.ic_member, onClicked: () =>
                {
                    if (OnMembershipButtonClicked != null)
                    {
                        OnMembershipButtonClicked(this, null);
                    }
                });

                var leftItems = new List<ZalveniaHeaderItem>
            {
                btnMember
            };
                SetLeftItems(leftItems);
            }

        }
    }
}
