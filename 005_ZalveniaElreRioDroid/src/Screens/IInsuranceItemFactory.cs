/*
 * Builds the detail view shown for one QA question entry.
 */
using Android.Views;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public interface IInsuranceItemFactory
    {
        View GetDetailsView(QA question);
        
    }
}
