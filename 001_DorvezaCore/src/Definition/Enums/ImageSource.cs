/*
 * Where a picked image comes from; Auto, value zero, is the picker's default.
 */
namespace Dorveza.Core.Definition.Enums
{
    public enum ImageSource
    {
        Auto = 0,
        Gallery = 1,
        Camera = 2
    }
}
