/*
 * Shows a chat header with a back button, the agent's full name in a large white light-font label,
 * and the agent's avatar on the right. Setting Agent refreshes the name and avatar, while
 * Initialize styles the label once at construction.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class AgentChatHeader : FormHeader
    {
        #region Fields

        private Agent _agent;
        private TextView _agentNameTextView;

        public event EventHandler OnBackButtonClicked;

        #endregion

        #region Properties

        /// <summary>
        /// Each assignment stores the value and calls UpdateData, so setting the same agent again
        /// rebuilds the avatar item.
        /// </summary>
        public Agent Agent
        {
            get => _agent;
            set
            {
                _agent = value;
                UpdateData(_agent);
            }
        }

        /// <summary>
        /// Looked up on first use and cached. A failed lookup returns null and is retried on the
        /// next access.
        /// </summary>
        TextView AgentNameTextView => _agentNameTextView ??
                                      (_agentNameTextView = FindViewById<TextView>(Resource.Id.tvAgentName));

        public override int ContentResourceId => Resource.Layout._agent_chat_header;

        #endregion

        #region Constructor

        public AgentChatHeader(Context context) : base(context) => Initialize();


        #endregion


        #region Initialize

        void Initialize()
        {
            var btnBack = ZalveniaHeaderItem.CreateImageButton(Context, Resource.Drawable.ic_back_24,
                () => OnBackButtonClicked?.Invoke(this, null));

            SetLeftItems(new System.Collections.Generic.List<ZalveniaHeaderItem> { btnBack });

            var typeface = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Light.ttf");
            AgentNameTextView.SetTypeface(typeface, TypefaceStyle.Normal);
            AgentNameTextView.SetTextSize(ComplexUnitType.Dip, 25);
            AgentNameTextView.SetTextColor(Color.White);
        }

        #endregion

        #region Private Methods

        void UpdateData(Agent agent)
        {
            // A null agent leaves the previously shown name and avatar in place.
            if (agent == null)
                return;

            AgentNameTextView.Text = agent.FullName;

            var userAvatar = ZalveniaHeaderItem.CreateImage(Context, agent.AvatarUrl);

            // Replaces the right items with a single avatar item built from AvatarUrl.
            SetRightItems(new System.Collections.Generic.List<ZalveniaHeaderItem> { userAvatar });
        }

        #endregion
    }
}
