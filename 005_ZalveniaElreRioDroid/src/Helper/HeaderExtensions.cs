/*
 * Replaces whatever left-side items the header had with a single back image button whose tap calls
 * the navigator's GoBack.
 */
using System.Collections.Generic;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Helper
{
    internal static class HeaderExtensions
    {
        public static void AddBackButton(this ZalveniaHeader header, INavigator navigator)
        {
            var goBackButton = ZalveniaHeaderItem.CreateImageButton(header.Context, Resource.Drawable.back, navigator.GoBack, null);

            var leftItems = new List<ZalveniaHeaderItem>
            {
                goBackButton
            };
            
            header.SetLeftItems(leftItems);
        }
    }
}
