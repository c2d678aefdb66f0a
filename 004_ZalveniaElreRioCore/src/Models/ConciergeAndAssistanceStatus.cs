/*
 * Two service states; Accept is 0 and therefore the default value.
 */
using Zalvenia.ElreRio.Core.Services;
using GalaSoft.MvvmLight.Ioc;

namespace Zalvenia.ElreRio.Core.Models
{
    public enum ConciergeAndAssistanceStatus
    {
        Accept,
        Deleted,
    }
}
