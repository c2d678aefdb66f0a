/*
 * Exposes three questionnaires (risk profile, coverage and need assessment), each as a get and
 * update pair that goes straight to ServiceManager without validation or caching. Reads are keyed
 * by a user id. Updates take only the question list and no user id; the need-assessment update
 * also takes a NeedAssessmentHealth. Whatever ServiceManager returns or throws reaches the caller
 * unchanged.
 */
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    internal class KYCManager : BaseManager
    {
        #region Risk Profile

        internal IEnumerable<Question> GetRiskProfile(string userId)
        {
            return ServiceManager.GetRiskProfile(userId);
        }

        internal void UpdateRiskProfile(IEnumerable<Question> questions)
        {
            ServiceManager.UpdateRiskProfile(questions);
        }

        #endregion

        #region Coverage

        internal IEnumerable<Question> GetCoverage(string userId)
        {
            return ServiceManager.GetCoverage(userId);
        }

        internal void UpdateCoverage(IEnumerable<Question> questions)
        {
            ServiceManager.UpdateCoverage(questions);
        }

        #endregion

        #region NeedAssessment

        internal IEnumerable<Question> GetNeedAssessment(string userId)
        {
            return ServiceManager.GetNeedAssessment(userId);
        }

        /// <summary>
        /// This is the only update with a second argument: the health object travels with the
        /// questions in a single call, so both are sent together or not at all from here.
        /// </summary>
        internal void UpdateNeedAssessment(IEnumerable<Question> questions, NeedAssessmentHealth health)
        {
            ServiceManager.UpdateNeedAssessment(questions, health);
        }

        #endregion
    }
}
