/*
 * Stored entity contract: a settable int Id and a read-only IsProtected flag.
 */
namespace Dorveza.Core.Models
{
    public interface IEntity
    {
        int Id { get; set;}
        bool IsProtected { get; }
    }
}
