namespace Zalvenia.ElreRio.Core.ObjectModels
{
    /// <summary>
    /// The tabs of the profile screen, by position.
    /// </summary>
    public enum ProfileTab
    {
        Personal,
        Vehicle,
        Property,
        Dependent
    }
}
