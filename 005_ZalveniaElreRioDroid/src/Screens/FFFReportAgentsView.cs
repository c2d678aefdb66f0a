/*
 * Builds a vertical Android layout with a titled section holding an agent selection list, followed
 * by an OK button. Assigning Agents creates the list adapter the first time and refreshes it
 * afterwards. Selected agent ids can be set before or after the agents: they are cached on the
 * view and pushed to the adapter once it exists. Clicking OK only forwards to the
 * OnOkButtonClicked callback.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest.SelectionView;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class FFFReportAgentsView : LinearLayout
    {
        private Button _okButton;
        private SectionView _agentSectionView;
        private SelectionAgentView _agentView;
        private SelectionAgentViewAdapter _adapter;
        private IEnumerable<Agent> _agents;
        /// <summary>
        /// Holds the selection given before the adapter exists, so it can be applied when Agents is
        /// first assigned.
        /// </summary>
        private IEnumerable<string> _selectedAgentIds;

        public Action OnOkButtonClicked { get; set; }

        public IEnumerable<Agent> Agents
        {
            get => _agents;
            // The first assignment creates the adapter and attaches it to the list; later
            // assignments swap its items and call NotifyDataSetChanged so the list redraws.
            set
            {
                _agents = value;
                if (_adapter == null)
                {
                    _adapter = new SelectionAgentViewAdapter() { Items = value };
                    _agentView.SetAdapter(_adapter);
                }
                else
                {
                    _adapter.Items = value;
                    _adapter.NotifyDataSetChanged();
                }
                // Applies the cached selection again after every items change, so ids set before
                // Agents are not lost; if none were ever set, the adapter keeps its own selection.
                if (_selectedAgentIds != null) _adapter.SelectedAgentUserIds = _selectedAgentIds;
            }
        }

        public IEnumerable<string> SelectedAgentIds
        {
            get
            {
                // Reads the live ticks from the adapter once Agents is assigned, else the cached copy
                // (empty if none). The cached copy is also refreshed here.
                if (_adapter != null) _selectedAgentIds = _adapter.SelectedAgentUserIds;
                return _selectedAgentIds ?? new List<string>();
            }
            set
            {
                // Sets both the adapter and the cache, so the value still takes effect if Agents
                // is assigned later.
                if (_adapter != null) _adapter.SelectedAgentUserIds = value;
                _selectedAgentIds = value;
            }
        }

        public FFFReportAgentsView(Context context) : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// Runs the same Initialize as the single-argument constructor, so a view inflated from a
        /// layout file with attributes is built the same way.
        /// </summary>
        public FFFReportAgentsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            Orientation = Orientation.Vertical;
            // The section is added before the button, so in this vertical layout the button
            // appears below the list.
            AddAgentSection();
            AddOKButton();
        }

        private void AddAgentSection()
        {
            LayoutParams lp = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            _agentView = new SelectionAgentView(Context);
            _agentSectionView = new SectionView(Context)
            {
                Title = AppResources.SendToAgents,
                ContentView = _agentView
            };
            _agentSectionView.LayoutParameters = lp;
            _agentSectionView.RightButton.Visibility = ViewStates.Gone;
            AddView(_agentSectionView);
        }

        private void AddOKButton()
        {
            _okButton = new Button(Context);
            _okButton.Text = AppResources.ButtonOK;
            _okButton.SetAllCaps(false);
            _okButton.SetBackgroundResource(Resource.Drawable.button);
            _okButton.SetTextColor(Color.White);
            _okButton.SetTextSize(ComplexUnitType.Sp, 17);
            _okButton.Typeface = TypefaceManager.Instance.GetFont(Application.Context, "Fonts/OpenSans-Regular.ttf");
            // Margins are given in dp and converted to pixels: 10dp on the sides and bottom, and a
            // 64dp gap above the button.
            int buttonMargin = (int)UnitConverter.ConvertDpToPx(Application.Context, 10);
            int buttonMarginTop = (int)UnitConverter.ConvertDpToPx(Application.Context, 64);
            LayoutParams lp = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            lp.SetMargins(buttonMargin, buttonMarginTop, buttonMargin, buttonMargin);
            _okButton.LayoutParameters = lp;
            _okButton.Click += (sender, e) =>
            {
                // If no callback is set, the click does nothing.
                OnOkButtonClicked?.Invoke();
            };
            AddView(_okButton);
        }
    }
}
