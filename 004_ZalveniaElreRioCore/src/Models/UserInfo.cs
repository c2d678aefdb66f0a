/*
 * Five small classes each pair an enum value with its display text and expose Key as the name of
 * that enum value. Because Key comes from ToString, renaming an enum member changes its Key, and a
 * number with no named member yields that number as text, so 7 gives "7".
 */
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Models
{
    public class NationalityInfo
    {
        public Nationality Nationality { get; set; }
        public string LocalizedName { get; set; }

        public string Key
        {
            get { return this.Nationality.ToString(); }
        }
    }

    public class CountryInfo
    {
        public Country Country { get; set; }
        public string CountryName { get; set; }

        public string Key
        {
            get { return this.Country.ToString(); }
        }
    }

    public class OwnerStatusInfo
    {
        public OwnerStatus Status { get; set; }
        public string LocalizedStatus { get; set; }


        public string Key
        {
            get { return this.Status.ToString(); }
        }
    }

    /// <summary>
    /// Here the enum property is called EnumValue rather than after its type; Key still reads it.
    /// </summary>
    public class FinancingInfo
    {
        public Financing EnumValue { get; set; }
        public string LocalizedFinancing { get; set; }

        public string Key
        {
            get { return this.EnumValue.ToString(); }
        }
    }

    public class RelationshipInfo
    {
        public Relationship Relationship { get; set; }
        public string LocalizedName { get; set; }

        public string Key
        {
            get { return this.Relationship.ToString(); }
        }
    }
}
