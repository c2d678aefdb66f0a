/*
 * Read state for comments: New is 0 and the default, Read is 1. Reordering them would swap their
 * numeric values.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.Request;

namespace Zalvenia.ElreRio.Core.Models
{
    public enum CommentStatus
    {
        New,
        Read,
    }
}
