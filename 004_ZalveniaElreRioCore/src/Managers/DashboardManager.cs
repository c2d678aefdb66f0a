using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The dashboard's portfolio and beneficiaries. Each server read replaces the stored copy that
    /// the dashboard shows first.
    /// </summary>
    public class DashboardManager : BaseManager
    {
        #region Portfolio

        public List<DashboardPorfolio> GetPorfolioFromServer()
        {
            return ReplaceLocal(ServiceManager.GetDashboardPorfolio());
        }

        /// <summary>
        /// The stored portfolio, or an empty one (no Policy) when nothing is stored yet.
        /// </summary>
        public DashboardPorfolio GetPorfolioFromLocal()
        {
            return GetLocal<DashboardPorfolio>().FirstOrDefault() ?? new DashboardPorfolio();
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
            return ReplaceLocal(ServiceManager.GetDashboardBAP());
        }

        public List<DashboardBeneficiary> GetBAPFromLocal()
        {
            return GetLocal<DashboardBeneficiary>();
        }

        #endregion
    }
}
