using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The dashboard's portfolio and beneficiaries. Each server read replaces the copy that the
    /// dashboard shows first; the copies are held for the session, as their nested lists do not
    /// fit a table.
    /// </summary>
    public class DashboardManager : BaseManager
    {
        #region Fields

        private List<DashboardPorfolio> _porfolio = new List<DashboardPorfolio>();
        private List<DashboardBeneficiary> _beneficiaries = new List<DashboardBeneficiary>();

        #endregion

        #region Portfolio

        public List<DashboardPorfolio> GetPorfolioFromServer()
        {
            return _porfolio = ServiceManager.GetDashboardPorfolio() ?? new List<DashboardPorfolio>();
        }

        /// <summary>
        /// The last portfolio read, or an empty one (no Policy) before the first read.
        /// </summary>
        public DashboardPorfolio GetPorfolioFromLocal()
        {
            return _porfolio.FirstOrDefault() ?? new DashboardPorfolio();
        }

        #endregion

        #region Beneficiaries

        public List<DashboardBeneficiary> GetBeneficiariesFromServer()
        {
            return ServiceManager.GetDashboardBeneficiaries();
        }

        /// <summary>
        /// Beneficiaries and policies (BAP), as the dashboard lists them.
        /// </summary>
        public List<DashboardBeneficiary> GetBAPFromServer()
        {
            return _beneficiaries = ServiceManager.GetDashboardBAP() ?? new List<DashboardBeneficiary>();
        }

        public List<DashboardBeneficiary> GetBAPFromLocal()
        {
            return _beneficiaries;
        }

        #endregion
    }
}
