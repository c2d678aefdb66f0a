using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// MaritalStatus Infomation, contain the localized value of MaritalStatus.
    /// </summary>
    public class MaritalStatusInfo
    {
        public MaritalStatus MaritalStatus { get; set; }
        public string LocalizedValue { get; set; }

        public string Key
        {
            // Key is the MaritalStatus member name; LocalizedValue is only the display text.
            get { return this.MaritalStatus.ToString(); }
        }
    }
}
