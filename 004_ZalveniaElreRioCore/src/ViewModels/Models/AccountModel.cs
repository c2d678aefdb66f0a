/*
 * Declares the username and password pair that the sign-in and sign-up models extend, and a
 * separate dial info and phone number pair.
 */
using Zalvenia.ElreRio.Core.Definition.Classes;

namespace Zalvenia.ElreRio.Core.ViewModels.Models
{
    public interface IAccountModel
    {
        string Username { get; set; }

        string Password { get; set; }
    }

    public interface IPhoneNumberModel
    {
        DialInfo DialInfo { get; set; }

        string PhoneNumber { get; set; }
    }
}
