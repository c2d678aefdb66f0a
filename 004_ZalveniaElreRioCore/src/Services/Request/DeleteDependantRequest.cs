/*
 * Deletes one dependant, named by the dependantId query-string parameter; it has no body fields.
 */
using Dorveza.Core.Services.RF;
using Newtonsoft.Json;
using System;
namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class DeleteDependantRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "dependantId")]
        public string DependantId { get; set; }
    }
}
