/*
 * Language codes en and vi; en, value zero, is the default.
 */
namespace Dorveza.Core.Definition.Enums
{
    public enum Language
    {
        en,
        vi
    }
}
