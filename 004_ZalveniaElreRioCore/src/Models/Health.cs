/*
 * Holds health answers as long values under camelCase JSON keys, in two shapes. Health has the
 * full set of lifestyle, body-measure and illness fields. NeedAssessmentHealth has only the last
 * five of those, except HealthPreventionAnalysis, under the same JSON keys. Each class has a copy
 * constructor and an empty constructor that leaves every value at zero.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class Health
    {
        [JsonProperty("iSmoke")]
        public long ISmoke { get; set; }

        [JsonProperty("iDrink")]
        public long IDrink { get; set; }

        [JsonProperty("iEatHealthy")]
        public long IEatHealthy { get; set; }

        [JsonProperty("lifestyleIndex")]
        public long LifestyleIndex { get; set; }

        [JsonProperty("myHeight")]
        public long MyHeight { get; set; }

        [JsonProperty("myWeight")]
        public long MyWeight { get; set; }

        /// <summary>
        /// BodyMassIndex is stored as received. Nothing here derives it from MyHeight and MyWeight,
        /// so changing those two leaves it as it was.
        /// </summary>
        [JsonProperty("bodyMassIndex")]
        public long BodyMassIndex { get; set; }

        [JsonProperty("medicalCheckUp")]
        public long MedicalCheckUp { get; set; }

        [JsonProperty("familyCriticalIllness")]
        public long FamilyCriticalIllness { get; set; }

        [JsonProperty("myCriticalIllness")]
        public long MyCriticalIllness { get; set; }

        [JsonProperty("disease")]
        public long Disease { get; set; }

        [JsonProperty("accident")]
        public long Accident { get; set; }

        [JsonProperty("healthPreventionAnalysis")]
        public long HealthPreventionAnalysis { get; set; }

        /// <summary>
        /// Copies all thirteen values, and a null argument throws NullReferenceException. A new
        /// property must also be added here, or copies keep it at zero.
        /// </summary>
        public Health(Health health)
        {
            this.ISmoke = health.ISmoke;
            this.IDrink = health.IDrink;
            this.IEatHealthy = health.IEatHealthy;
            this.LifestyleIndex = health.LifestyleIndex;
            this.MyHeight = health.MyHeight;
            this.MyWeight = health.MyWeight;
            this.BodyMassIndex = health.BodyMassIndex;
            this.MedicalCheckUp = health.MedicalCheckUp;
            this.FamilyCriticalIllness = health.FamilyCriticalIllness;
            this.MyCriticalIllness = health.MyCriticalIllness;
            this.Disease = health.Disease;
            this.Accident = health.Accident;
            this.HealthPreventionAnalysis = health.HealthPreventionAnalysis;
        }

        public Health()
        {
        }
    }
    /// <summary>
    /// Uses the same JSON keys as the matching Health properties, so one JSON object with those
    /// keys can fill either class.
    /// </summary>
    public class NeedAssessmentHealth
    {
        [JsonProperty("medicalCheckUp")]
        public long MedicalCheckUp { get; set; }

        [JsonProperty("familyCriticalIllness")]
        public long FamilyCriticalIllness { get; set; }

        [JsonProperty("myCriticalIllness")]
        public long MyCriticalIllness { get; set; }

        [JsonProperty("disease")]
        public long Disease { get; set; }

        [JsonProperty("accident")]
        public long Accident { get; set; }

        /// <summary>
        /// Copies the five values from another instance; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public NeedAssessmentHealth(NeedAssessmentHealth health)
        {
            this.MedicalCheckUp = health.MedicalCheckUp;
            this.FamilyCriticalIllness = health.FamilyCriticalIllness;
            this.MyCriticalIllness = health.MyCriticalIllness;
            this.Disease = health.Disease;
            this.Accident = health.Accident;
        }

        public NeedAssessmentHealth()
        {
        }

    }
}
