/*
 * Contract with one parameterless ReloadAllDataAboutAgent call that returns nothing.
 */
namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
    public interface IReloadableTab
    {
        void ReloadAllDataAboutAgent();
    }
}
