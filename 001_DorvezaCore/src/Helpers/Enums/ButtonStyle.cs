/*
 * Button style: Rounded by default, or rounded and also filled.
 */
namespace Dorveza.Core.Helpers.Enums
{
    public enum ButtonStyle
    {
        Rounded = 0,
        RoundedAndFilled = 1
    }
}
