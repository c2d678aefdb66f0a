namespace Zalvenia.ElreRio.Droid.Views.Guideline
{
    /// <summary>
    /// What one guide page shows: the drawable named ImageName and a description.
    /// </summary>
    public class ContentData
    {
        public string ImageName { get; set; }

        public string Description { get; set; }
    }
}
