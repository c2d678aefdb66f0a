/*
 * Callback that receives the exception from a failed service call.
 */
using System;

namespace Dorveza.Core.Definition.Interfaces.Service
{
    public interface IServiceErrorHandler
    {
        void OnServiceFailed(Exception exception);
    }
}
