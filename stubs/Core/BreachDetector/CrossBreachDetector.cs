// Stands in for Plugin.BreachDetector (not served here): the shared detector instance.
namespace Plugin.BreachDetector
{
    public static class CrossBreachDetector
    {
        private static IBreachDetector _current;

        /// <summary>
        /// Created on first access; a host may replace it with its own detector.
        /// </summary>
        public static IBreachDetector Current
        {
            get { return _current ?? (_current = new BreachDetectorImplementation()); }
            set { _current = value; }
        }
    }
}
