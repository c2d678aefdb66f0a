/*
 * Screen transition animations and the header's left button style, each with explicit numeric
 * values.
 */
namespace Dorveza.Core.Definition.Enums
{
    public enum AnimationType
    {
        None = 0,
        Zoom = 1,
        Fade = 2,
   		Flip = 3,
   		Slide = 4,
    	ExpandVertical = 5,
    	Explode = 6
    }

    public enum HeaderLeftButtonStyle
    {
        None = 0,
        Menu = 1,
        Back = 2
    }
}
