/*
 * Chat read state; New is 0 and so the default value.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public enum ChatStatus
    {
        New,
        Read,
    }
}
