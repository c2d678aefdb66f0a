namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define all types of Sum Assured
	/// </summary>
	public enum SumAssuredType
	{
		/// <summary>
		/// Ordinals start at zero; reordering changes which plan each stored number denotes.
		/// </summary>
		AccidentMedicalExpenses,
		OtherMedicalExpenses,
		AccidentTPD,
		AccidentDeath,
		LifeTPD,
		EarlyCriticalIllness,
		CriticalIllness,
		LifeDeath
	}
}
