/*
 * Models one KYC answer option belonging to a question, with JSON name mappings used when it is
 * serialized.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed
{
	public class Answer
	{
		public Answer()
		{
		}

        /// <summary>
        /// Copies each field from the source; a null source leaves every property at its default.
        /// </summary>
        public Answer(Answer answer)
        {
            if (answer != null)
            {
                Id = answer.Id;
                QuestionId = answer.QuestionId;
                Order = answer.Order;
                Name = answer.Name;
                Selected = answer.Selected;
            }
        }

        public string Id { get; set; }
        [JsonProperty(propertyName: "KYCQuestionId")]
        public string QuestionId { get; set; }
        public int Order { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The JSON field named Answer carries this selection flag.
        /// </summary>
        [JsonProperty(propertyName: "Answer")]
        public bool Selected { get; set; }
    }
}
