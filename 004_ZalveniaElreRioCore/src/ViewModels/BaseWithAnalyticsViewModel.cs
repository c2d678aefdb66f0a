using System;
using System.Threading.Tasks;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// A view model whose actions can be reported to analytics under a feature code.
    /// </summary>
    public class BaseWithAnalyticsViewModel : BaseViewModel
    {
        private AnalyticsManager _analyticsManager;

        protected AnalyticsManager AnalyticsManager => _analyticsManager ?? (_analyticsManager = ServiceLocator.Current.GetInstance<AnalyticsManager>());

        /// <summary>
        /// Runs the action at once and reports the feature in the background; a failed report is
        /// dropped and never holds up or stops the action.
        /// </summary>
        protected void ExecuteActionWithTracking(Action action, string featureId)
        {
            action?.Invoke();
            Task.Run(() =>
            {
                try
                {
                    AnalyticsManager.Track(featureId);
                }
                catch (Exception)
                {
                }
            });
        }
    }
}
