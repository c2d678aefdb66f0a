/*
 * Lists content kinds with explicit values, About 0 through URL 3.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum ContentType
    {
        About = 0,
        TermConditions = 1,
        None = 2,
        URL = 3,
    }
}
