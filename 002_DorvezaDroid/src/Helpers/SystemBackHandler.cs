using System.Collections.Generic;
using System.Linq;
using Dorveza.Droid.Views;

namespace Dorveza.Droid.Helpers
{
    /// <summary>
    /// Decides what the system back key does: of the shown activity's navigators, the one that
    /// navigated last goes back, else the one before it, and when none has a screen to go back
    /// to, the activity finishes.
    /// </summary>
    public class SystemBackHandler
    {
        private readonly List<Views.Navigator.Navigator> _navigators = new List<Views.Navigator.Navigator>();

        public static SystemBackHandler Instance { get; } = new SystemBackHandler();

        /// <summary>
        /// Called by a navigator each time it shows a screen.
        /// </summary>
        internal void Activate(Views.Navigator.Navigator navigator)
        {
            _navigators.Remove(navigator);
            _navigators.Add(navigator);
        }

        public void GoBack()
        {
            var navigator = Enumerable.Reverse(_navigators).FirstOrDefault(n => n.CanGoBack && n.Activity == BaseActivity.Instance);
            if (navigator != null)
            {
                navigator.GoBack();
            }
            else
            {
                BaseActivity.Instance?.Finish();
            }
        }
    }
}
