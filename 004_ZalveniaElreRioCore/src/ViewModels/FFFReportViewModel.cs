/*
 * Loads the agent list and requests an emailed report for chosen agents. Every command field is
 * assigned in InitCommands, so GetAgents and GenerateFFFReport depend on it having run first.
 * GetAgents shows locally stored agents first and then syncs through AgentManager, while the
 * report command checks the selection count and the signed-in user before asking AgentManager to
 * send the report.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public partial class FFFReportViewModel : BaseViewModel
    {
        /// <summary>
        /// Upper bound on how many agent IDs one report request may contain.
        /// </summary>
        const int MaxNumberOfAgents = 3;
        #region Managers
        RelayCommandEx<List<Agent>> _getAgentsCommand;
        RelayCommandEx<List<Agent>> _syncAgentsCommand;

        RelayCommand<List<string>, string> _generateReportCommand;

        AgentManager _agentManager;
        public AgentManager AgentManager
        {
            get { return _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>()); }
        }
        #endregion

        #region Properties

        public FFFReportViewModel()
        {

        }

        List<Agent> _agents;
        /// <summary>
        /// Sets and gets the Agents property
        /// </summary>
        public List<Agent> Agents
        {
            get
            {
                return _agents;
            }
            set
            {
                Set(() => Agents, ref _agents, value);
            }
        }
        #endregion

        #region Methods

        public void GetAgents()
        {
            _getAgentsCommand.ExecuteAsync((obj) => 
            {
                if (obj != null && obj.Count > 0)
                {
                    SetData(obj);
                    // After showing the local list, the synced list replaces it only when it is
                    // non-null and non-empty, so an empty sync keeps the local agents on screen.
                    _syncAgentsCommand.ExecuteAsync((updatedAgents) => 
                    {
                        if (updatedAgents?.Count > 0)
                            SetData(updatedAgents);
                    });
                }
                else
                {
                    // With no local agents, the sync result is assigned directly, whatever it is.
                    _syncAgentsCommand.ExecuteAsync(this, SetData);
                }
            });
        }

        private void SetData(List<Agent> agents)
        {
            Agents = agents;
        }

        public void GenerateFFFReport(List<string> ids)
        {
            _generateReportCommand.ExecuteAsync(ids, (obj) =>
            {
            }, null, false);
        }
        #endregion

        #region Commands

        protected override void InitCommands()
        {
            base.InitCommands();
            _getAgentsCommand = new RelayCommandEx<List<Agent>>(() =>
            {
                return AgentManager.GetLocalAgents();
            });
           
            _syncAgentsCommand = new RelayCommandEx<List<Agent>>(() =>
            {
                return AgentManager.SyncAgentsData();
            });

            _generateReportCommand = new RelayCommand<List<string>, string>((agentIds) =>
            {
                var userId = AppData.Instance.User?.UserId;
                // Traced: an empty list or no signed-in user returns null; four IDs return the
                // limit message; two IDs with a user send the request and return "ok".
                if (agentIds.Count > 0 && userId != null)
                {
                    if (agentIds.Count > MaxNumberOfAgents)
                        return $"You can only select maximum {MaxNumberOfAgents} agents.";

                    AgentManager.SendEmailDowloadReport(userId, agentIds);
                    return "ok";
                }
                return null;
            });
        }
        #endregion

        #region HelperMethods

        Dictionary<string, string> MappingAgentIds(List<string> agentIds)
        {
            Dictionary<string, string> dicAgentIds = new Dictionary<string, string>();
            // Keys the result by AgentId with UserId as value, for each agent in Agents whose
            // UserId appears in agentIds; a duplicate AgentId would make Add throw.
            foreach (var agent in Agents)
            {
                if (agentIds.Contains(agent.UserId))
                {
                    dicAgentIds.Add(agent.AgentId, agent.UserId);
                }
            }
            return dicAgentIds;
        }
        #endregion

    }
}
