/*
 * Builds a vertical Android layout with a titled section holding an agent selection list and a
 * full-width OK button below it. The Agents and SelectedAgentIds properties pass data to and from
 * a SelectionAgentViewAdapter that is created on the first Agents assignment. Selected ids set
 * before that are cached and applied once the adapter exists. Tapping OK only raises
 * OnOkButtonClicked, so the host reads SelectedAgentIds itself.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest.SelectionView;
using Color = Android.Graphics.Color;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyDocumentRequestAgentView : LinearLayout
    {
        private Button _okButton;

        private SectionView _agentSectionView;
        private SelectionAgentView _agentView;
        private SelectionAgentViewAdapter _adapter;
        private IEnumerable<Agent> _agents;
        private IEnumerable<string> _selectedAgentIds;

        public Action OnOkButtonClicked { get; set; }

        public IEnumerable<Agent> Agents
        {
            get => _agents;
            set
            {
                _agents = value;

                // The adapter is created and attached on the first assignment only; later lists
                // reuse it and NotifyDataSetChanged refreshes the shown rows.
                if (_adapter == null)
                {
                    _adapter = new SelectionAgentViewAdapter { Items = value };
                    _agentView.SetAdapter(_adapter);
                }
                else
                {
                    _adapter.Items = value;
                    _adapter.NotifyDataSetChanged();
                }

                // Reapplies the cached selection to the adapter, so ids set earlier or last read
                // through the getter carry over to the new list.
                if (_selectedAgentIds != null)
                {
                    _adapter.SelectedAgentUserIds = _selectedAgentIds;
                }
            }
        }

        public IEnumerable<string> SelectedAgentIds
        {
            get
            {
                // Refreshes the cache from the adapter, so a later Agents assignment keeps this
                // selection.
                _selectedAgentIds = _adapter.SelectedAgentUserIds;
                return _selectedAgentIds;
            }
            set
            {
                // Until Agents is first set there is no adapter, so the value is only cached here
                // and the Agents setter applies it later.
                if (_adapter != null)
                {
                    _adapter.SelectedAgentUserIds = value;
                }

                _selectedAgentIds = value;
            }
        }

        public MyDocumentRequestAgentView(Context context) : base(context)
        {
            Initialize();
        }

        public MyDocumentRequestAgentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Both constructors run this, and the section is added before the button, which puts the
        /// list above the button.
        /// </summary>
        private void Initialize()
        {
            Orientation = Android.Widget.Orientation.Vertical;

            AddAgentSection();

            AddOKButton();
        }

        private void AddAgentSection()
        {
            var layoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

            _agentView = new SelectionAgentView(Application.Context);
            _agentSectionView = new SectionView(Application.Context)
            {
                Title = AppResources.SendDocumentTo,
                ContentView = _agentView,
                TextSizeTitle = 16
            };

            _agentSectionView.LayoutParameters = layoutParams;
            _agentSectionView.RightButton.Visibility = ViewStates.Gone;

            AddView(_agentSectionView);
        }

        private void AddOKButton()
        {
            _okButton = new Button(Application.Context)
            {
                Text = AppResources.ButtonOK
            };

            _okButton.SetAllCaps(false);
            _okButton.SetBackgroundResource(Resource.Drawable.rounded_action_button);
            _okButton.SetTextColor(Color.White);
            _okButton.SetTextSize(ComplexUnitType.Sp, 17);
            _okButton.Typeface = TypefaceManager.Instance.GetFont(Application.Context, "Fonts/OpenSans-Regular.ttf");

            // Converts 10 dp to pixels (for example 20 px at a density of 2) and uses it as the
            // margin on all four sides.
            var buttonMargin = (int)UnitConverter.ConvertDpToPx(Application.Context, 10);
            var layoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            layoutParams.SetMargins(buttonMargin, buttonMargin, buttonMargin, buttonMargin);

            _okButton.LayoutParameters = layoutParams;
            // The null-conditional call means a tap with no handler assigned does nothing.
            _okButton.Click += (sender, e) => { OnOkButtonClicked?.Invoke(); };

            AddView(_okButton);
        }
    }
}
