/*
 * Carries the current password, the new password and its confirmation as three named parameters
 * for a password change.
 */
using Dorveza.Core.Services.RF;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class ChangePasswordRequest : BaseRequest
    {
        [RequestParam(PropertyName = "OldPassword")]
        public string OldPassword { get; set; }

        [RequestParam(PropertyName = "NewPassword")]
        public string NewPassword { get; set; }

        [RequestParam(PropertyName = "ConfirmPassword")]
        public string ConfirmPassword { get; set; }
    }
}
