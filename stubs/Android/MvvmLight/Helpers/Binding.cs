// Stands in for MVVM Light's GalaSoft.MvvmLight.Helpers.Binding (its monoandroid build only):
// a binding that can be detached.
namespace GalaSoft.MvvmLight.Helpers
{
    public abstract class Binding
    {
        /// <summary>
        /// Stops following the source; the target keeps its last value.
        /// </summary>
        public abstract void Detach();
    }
}
