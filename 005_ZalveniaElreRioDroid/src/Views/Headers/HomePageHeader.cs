/*
 * A header subclass that only picks its content layout, _HomePage_Button_Header. Its constructor
 * runs an empty Initialize, so all behaviour comes from HomeHeader.
 */
using Android.Content;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;


namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class HomePageHeader : HomeHeader
    {
        #region Properties

        public override int ContentResourceId => Resource.Layout._HomePage_Button_Header;

        #endregion

        #region Constructor

        public HomePageHeader(Context context) : base(context) => Initialize();

        #endregion

        #region Private Methods

        private void Initialize()
        {
          
        }

        #endregion
    }
}
