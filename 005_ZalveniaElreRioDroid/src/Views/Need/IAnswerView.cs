/*
 * Binds a KYCNeed answer to a view and reads it back.
 */
using KYCNeed = Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;

namespace Zalvenia.ElreRio.Droid.Views.Need
{
    interface IAnswerView
    {
        void SetData(KYCNeed.Answer answer);
        KYCNeed.Answer GetData();
    }
}
