/*
 * Shows one JointCommunity in a recycler row. UpdateData fills the row for an item, while the
 * click handlers are wired once in the constructor and read Item and the two action properties
 * only when clicked, so a reused row always acts on its current item and the actions may be set
 * after construction.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// A partner community card: logo, name and benefit, a link to its website and a button that
    /// adds the community's agent; the button hides once the agent is added.
    /// </summary>
    public class JointCommunityViewHolder : RecyclerView.ViewHolder
    {
        private readonly ImageViewAsync _avatarImageView;
        private readonly AppCompatTextView _nameTextView;
        private readonly AppCompatTextView _benefitTextView;
        private readonly AppCompatButton _addButton;

        /// <summary>
        /// The item the row shows now; null until UpdateData first runs.
        /// </summary>
        public JointCommunity Item { get; private set; }

        /// <summary>
        /// Receives the current item's website, or null when no item has been set.
        /// </summary>
        public Action<string> LinkWebSiteAction { get; set; }

        /// <summary>
        /// Gets the item and a callback that hides the add button; when to call that callback is up
        /// to the action.
        /// </summary>
        public Action<JointCommunity, Action> AddCommunityAction { get; set; }

        public JointCommunityViewHolder(View itemView, Context context) : base(itemView)
        {
            _avatarImageView = itemView.FindViewById<ImageViewAsync>(Resource.Id.joint_community_avatar);
            _nameTextView = itemView.FindViewById<AppCompatTextView>(Resource.Id.joint_community_name);
            _benefitTextView = itemView.FindViewById<AppCompatTextView>(Resource.Id.joint_community_benefit);
            _addButton = itemView.FindViewById<AppCompatButton>(Resource.Id.joint_community_add);
            var websiteButton = itemView.FindViewById<AppCompatButton>(Resource.Id.joint_community_website);

            // Item is read at click time, not when the handler is attached.
            websiteButton.Click += (sender, e) => LinkWebSiteAction?.Invoke(Item?.Website);
            // The hide callback captures this row's button, so it hides the button of the row that
            // was clicked.
            _addButton.Click += (sender, e) => AddCommunityAction?.Invoke(Item, () => _addButton.Visibility = ViewStates.Gone);
        }

        public void UpdateData(JointCommunity item)
        {
            Item = item;
            _nameTextView.Text = item.Name;
            _benefitTextView.Text = item.BenefitText;
            // Shown again on every bind, because a reused row may have hidden it for an earlier
            // item.
            _addButton.Visibility = ViewStates.Visible;
            // No image load starts when the avatar is null or empty.
            if (!string.IsNullOrEmpty(item.Avatar))
            {
                // Loads asynchronously and crops the image to a circle.
                ImageService.Instance.LoadUrl(item.Avatar).Transform(new CircleTransformation()).Into(_avatarImageView);
            }
        }
    }
}
