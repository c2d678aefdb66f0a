/*
 * Maps each listed SumAssuredType value to its AppResources string, returning null for any value
 * without a case.
 */
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Helpers
{
	public static class SumAssuredUtils
	{
		public static string GetName (SumAssuredType sumAssured)
		{
			switch (sumAssured) {

			case SumAssuredType.AccidentMedicalExpenses:
				return AppResources.AccidentMedicalExpenses;

			case SumAssuredType.OtherMedicalExpenses:
				return AppResources.OtherMedicalExpenses;
			
			case SumAssuredType.AccidentTPD:
				return AppResources.AccidentTPD;

			case SumAssuredType.AccidentDeath:
				return AppResources.AccidentDeath;

			case SumAssuredType.LifeTPD:
				return AppResources.LifeTPD;

			case SumAssuredType.EarlyCriticalIllness:
				return AppResources.EarlyCriticalIllness;

			case SumAssuredType.CriticalIllness:
				return AppResources.CriticalIllness;

			case SumAssuredType.LifeDeath:
				return AppResources.LifeDeath;

			default:
				return null;
			}
		}
	}

}
