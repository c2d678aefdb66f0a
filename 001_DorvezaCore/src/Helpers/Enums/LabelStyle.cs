/*
 * Label text roles; Content, value zero, is the default.
 */
namespace Dorveza.Core.Helpers.Enums
{
    public enum LabelStyle
    {
        Content = 0,
        Title = 1,
        Description = 2
    }
}
