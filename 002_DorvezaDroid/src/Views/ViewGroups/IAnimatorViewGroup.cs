namespace Dorveza.Droid.Views.ViewGroups
{
    /// <summary>
    /// A view group that an object animator can slide by a share of its width, through the
    /// exported getXFraction/setXFraction pair.
    /// </summary>
    public interface IAnimatorViewGroup
    {
        float getXFraction();

        void setXFraction(float fraction);
    }
}
