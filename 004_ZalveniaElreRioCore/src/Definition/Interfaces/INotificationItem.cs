/*
 * Disposable item with a settable integer badge and a click callback.
 */
using System;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
    public interface INotificationItem: IDisposable
    {
		int Badge { get; set; }
		Action OnClicked { get; set; }
	}
}
