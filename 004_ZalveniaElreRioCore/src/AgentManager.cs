/*
 * Gives callers one place to read and change Agent records, using Repository as the local store
 * and ServiceManager for the remote service. Reads by id try the local store first and go to the
 * service only on a miss. A sync fetches the user's agents remotely and replaces the whole local
 * set only when it differs from what is stored. GetCacheAgentList shows cached agents at once and
 * then the synced list. Search, relationship, referral and report calls go to the service, and
 * only the add and remove paths update the local store afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core
{
    public class AgentManager : BaseManager
    {
        public Agent GetAgentFromLocal()
        {
            return Repository.Get<Agent>(0);
        }

        public List<Agent> GetAgentsByUser()
        {
            var result = ServiceManager.GetAgentByUser();
            SaveAgentsToLocal(result);

            return result;
        }

        public Agent GetAgentDetailFromService(string agentId)
        {
            return ServiceManager.GetAgentDetails(agentId);
        }

        public Agent GetLocalAgentDetailById(string agentId)
        {
            // Matches on UserId, not on any other id field; List.Find returns null when no stored
            // agent matches, which GetAgentById relies on to fall back to the service.
            return Repository.GetAll<Agent>().Find(p => p.UserId == agentId);
        }
        public Agent GetLocalAgentDetailByRefNumber(string refnumber)
        {
            return Repository.GetAll<Agent>().Find(p => p.ReferenceNumber == refnumber);
        }

        public Agent GetAgentById(string agentId)
        {
            var agent = GetLocalAgentDetailById(agentId);
            if (agent != null) return agent;
            // Agents fetched here are not written to the local store, so repeated lookups of the
            // same id keep calling the service.
            return GetAgentDetailFromService(agentId);
        }

        public List<Agent> GetLocalAgents()
        {
            var result = Repository.GetAll<Agent>();
            // Callers such as GetCacheAgentList count the result, so a null from the repository
            // becomes an empty list.
            if (result == null)
            {
                result = new List<Agent>();
            }
            return result;
        }

        public Task<List<Agent>> GetLocalAgentsAsync()
        {
            return Task.Run(() =>
            {
                return GetLocalAgents();
            });
        }

        public void SaveAgent(Agent agent)
        {
            Repository.Save(agent) ;
        }

        public void SaveAgentsToLocal(List<Agent> agents)
        {
            // Clearing first makes the local set an exact copy of the given list, so agents
            // missing from it are dropped rather than kept.
            Repository.DeleteAll<Agent>();
            Repository.Save(agents);
        }

        public List<Agent> SyncAgentsData()
        {
            var remoteResult = ServiceManager.GetAgentByUser();
            var localResult = GetLocalAgents();
            // The remote list is stored and returned only when it differs from the local one; a
            // null return means nothing changed, and callers test it with a null-conditional
            // count.
            if (!EnumerableExtendtion.ScrambledEquals(remoteResult, localResult))
            {
                SaveAgentsToLocal(remoteResult);
                return remoteResult;
            }
            else
            {
                return null;
            }
        }

        public Task<List<Agent>> SyncAgentsDataAsync()
        {
            return Task.Run(() =>
            {
                return SyncAgentsData();
            });
        }

        /// <summary>
        /// setData may run twice: first with the cached list, then with the synced list if the sync
        /// found changes.
        /// </summary>
        public async Task GetCacheAgentList(Action<List<Agent>> setData)
		{
            DialogService?.ShowLoading();
            var localData = await GetLocalAgentsAsync();
            // With cached data the loading indicator is hidden before the sync, so the user sees
            // local agents while the service call runs.
            if (localData?.Count > 0)
            {
                DialogService?.HideLoading();
                setData(localData);
                var remoteData = await SyncAgentsDataAsync();
                if (remoteData?.Count > 0)
                {
                    setData(remoteData);
                }
            }
            else
            {
                // With an empty cache the indicator stays up until the sync returns, and setData
                // is skipped when the service also returns nothing.
                var remoteData = await SyncAgentsDataAsync();
                DialogService?.HideLoading();
                if (remoteData?.Count > 0)
                {
                    setData(remoteData);
                }
            }
        }

        #region Search Agents

        public List<Agent> SearchAgents(string searchText,int take,int skip)
        {
            return ServiceManager.SearchAgents(searchText,take,skip);
        }
        public List<AgentActiveBNPL> SearchAgentsActiveBNPL(string searchText, int take, int skip) => ServiceManager.SearchAgentsActiveBNPL(searchText, take, skip);

        #endregion
        public List<string> GetAgentSuggestions(string searchText, int take, int skip)
        {
            return ServiceManager.GetAgentSuggestions(searchText, take, skip);
        }

        public bool AddAgentRelationship(string agentrefNumber,int addType=2,string partnerRefNumber="",Agent agent=null)
        {
            // An empty partner reference defaults to the agent's own reference, so both arguments
            // sent to the service are then equal.
            if (string.IsNullOrEmpty(partnerRefNumber))
            {
                partnerRefNumber = agentrefNumber;
            }
            var status = ServiceManager.AddAgentRelationship(agentrefNumber, addType, partnerRefNumber);
            // The agent is cached locally only after the service reports success.
            if (status && agent!=null)
            {
                Repository.Save<Agent>(agent);
            }
            return status;
        }

        public bool RemoveAgent(Agent agent)
        {
            // A null agent returns false without contacting the service; the local copy is deleted
            // only when the service reports success.
            if (agent != null)
            {
                var status = ServiceManager.RemoveAgent(agent.ReferenceNumber);
                if (status)
                {
                    Repository.Delete(agent);
                }
                return status;
            }
            return false;
        }

        public string ReferAgent(Agent agent)
        {
            return ServiceManager.ReferAgent(agent);
        }

        public IEnumerable<Agent> GetQuickBuyAgents()
        {
            return ServiceManager.GetQuickBuyAgents();
        }

        public void SendEmailDowloadReport(string userId, List<string> agentIds)
        {
            ServiceManager.SendEmailDowloadReport(userId, agentIds);
        }
    }
}
