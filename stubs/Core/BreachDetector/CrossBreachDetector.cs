// Stands in for Plugin.BreachDetector (not served here): the shared detector instance.
namespace Plugin.BreachDetector
{
    public static class CrossBreachDetector
    {
        private static IBreachDetector _current;

        /// <summary>
        /// Created on first access.
        /// </summary>
        public static IBreachDetector Current
        {
            get { return _current ?? (_current = new BreachDetectorImplementation()); }
        }
    }
}
