/*
 * InsurrerType kinds: Detail is 0, so Comment implicitly becomes 1.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum InsurrerType
    {
        Detail = 0,
        Comment
    }
}
