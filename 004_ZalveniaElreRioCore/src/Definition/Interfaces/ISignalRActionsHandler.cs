/*
 * Contract for adding and removing dynamic-argument handlers per string key, and for invoking by
 * key with a parameter.
 */
using System;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	public interface ISignalRActionsHandler
	{
		void Register(string key, Action<dynamic> handler);
		void Unregister(string key, Action<dynamic> handler);
		void Invoke(string key, dynamic parameter);
	}
}
