/*
 * Binds a KYCNeed question to a view and reads it back.
 */
using KYCNeed = Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;

namespace Zalvenia.ElreRio.Droid.Views.Need
{
    interface IQuestionView
    {
        void SetData(KYCNeed.Question answer);
        KYCNeed.Question GetData();
    }
}
