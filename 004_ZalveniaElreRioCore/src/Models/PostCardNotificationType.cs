/*
 * Explicit values fix PostCard at 0 and ScheduledEmail at 1, whatever the member order.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Core.Models
{
    public enum PostCardNotificationType
    {
        PostCard = 0,
        ScheduledEmail = 1,
    }
}
