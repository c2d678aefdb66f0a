namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// An interface to identifier that this screen is a sub screen of a TabPage 
    /// </summary>
    public interface ISubTabPage
    {
        /// <summary>
        /// Called when the page becomes the visible tab. OnLoadData is where its data is fetched.
        /// </summary>
        void OnVisible();
        void OnLoadData();
    }
}
