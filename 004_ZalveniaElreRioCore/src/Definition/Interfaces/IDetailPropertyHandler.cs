/*
 * Contract that maps an object plus optional extra arguments to a string.
 */
using System;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	public interface IDetailPropertyHandler
	{
		string GetValue(Object data, params object[] parameters);
	}
}
