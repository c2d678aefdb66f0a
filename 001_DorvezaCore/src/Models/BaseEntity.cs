/*
 * Two entity bases sharing an int Id and an IsProtected flag that is false unless overridden; both
 * stay out of JSON. Only BaseAutoIncrease makes Id an SQLite auto-increment primary key.
 */
using Newtonsoft.Json;

namespace Dorveza.Core.Models
{
    public abstract class BaseEntity : IEntity
    {

        [JsonIgnore]
        public int Id { get; set; }

        [JsonIgnore]
        [SQLite.Ignore]
        public virtual bool IsProtected => false;
    }

    public abstract class BaseAutoIncrease : IEntity
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement, JsonIgnore]
        public int Id { get; set; }

        [JsonIgnore]
        [SQLite.Ignore]
        public virtual bool IsProtected => false;
    }
}
