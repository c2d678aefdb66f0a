/*
 * Keeps a list of callbacks for each key. Registering the same callback twice adds it twice, and
 * it then runs twice. Unregister removes one occurrence, and Invoke runs the callbacks in the
 * order they were registered. An unknown key is ignored by both Invoke and Unregister.
 */
using System;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.SignalR
{
    /// <summary>
    /// SignalRActionsHandler: Handle and call action on each request invoke from the server
    /// </summary>
    class SignalRActionsHandler : ISignalRActionsHandler
    {
        readonly Dictionary<string, List<Action<object>>> _handlers;

        public SignalRActionsHandler()
        {
            _handlers = new Dictionary<string, List<Action<object>>>();
        }

        public void Invoke(string key, object parameter)
        {
            if (_handlers.ContainsKey(key))
            {
                // Enumerates the live list, so a callback that registers or unregisters under the
                // same key during Invoke makes the enumeration throw.
                foreach (var handler in _handlers[key])
                {
                    handler.Invoke(parameter);
                }
            }
        }

        public void Register(string key, Action<object> handler)
        {
            if (!_handlers.ContainsKey(key))
            {
                _handlers.Add(key, new List<Action<object>>());
            }
            _handlers[key]?.Add(handler);
        }

        public void Unregister(string key, Action<object> handler)
        {
            if (_handlers.ContainsKey(key))
            {
                // List.Remove drops only the first matching delegate. The key's list stays in the
                // dictionary even when it becomes empty.
                _handlers[key].Remove(handler);
            }
        }
    }
}
