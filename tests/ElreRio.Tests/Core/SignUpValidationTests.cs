/*
 * Checks sign-up form validation. A complete form passes, while a malformed email or a mismatched
 * retyped password yields the matching resource message.
 */
using Xunit;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels.Models.SignUp;

namespace ElreRio.Tests.Core
{
    public class SignUpValidationTests
    {
        static EmailModel Model() => new EmailModel
        {
            Username = "tan",
            Email = "tan@example.com",
            Password = "Secret1!",
            ConfirmedPassword = "Secret1!"
        };

        static string Validate(EmailModel model)
        {
            string message = null;
            // Returns null when the form passes; otherwise returns the message the model last
            // passed to the callback.
            return model.Validate(m => message = m) ? null : message;
        }

        [Fact]
        public void ACompleteFormPasses()
        {
            Assert.Null(Validate(Model()));
        }

        [Fact]
        public void AMalformedEmailIsRefused()
        {
            var model = Model();
            // An address whose domain has no dot is expected to be refused.
            model.Email = "tan@example";
            Assert.Equal(AppResources.LabelEmailFormatInvalid, Validate(model));
        }

        [Fact]
        public void ARetypedPasswordThatDiffersIsRefused()
        {
            var model = Model();
            // Only the retyped password differs, so the mismatch is the one failure that can
            // occur.
            model.ConfirmedPassword = "Secret2!";
            Assert.Equal(AppResources.LabelPasswordNotMatch, Validate(model));
        }
    }
}
