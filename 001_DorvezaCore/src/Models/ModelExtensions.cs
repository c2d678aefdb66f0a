using Newtonsoft.Json;

namespace Dorveza.Core.Models
{
    public static class ModelExtensions
    {
        /// <summary>
        /// A deep copy of the runtime type through JSON; members marked [JsonIgnore] keep their
        /// defaults.
        /// </summary>
        public static T CloneJson<T>(this T source)
        {
            if (source == null)
                return default(T);

            return (T)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(source), source.GetType());
        }
    }
}
