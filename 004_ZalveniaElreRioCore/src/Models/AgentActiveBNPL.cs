/*
 * Plain property bag for an agent record: ids, names, a reference number and a float percentage,
 * with no behaviour.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class AgentActiveBNPL
    {
        public string AgentId { get; set; }

        public string Name { get; set; }

        public string UserName { get; set; }

        public float Percentage { get; set; }

        public string UserId { get; set; }

        public string RefNumber { get; set; }
    }
}
