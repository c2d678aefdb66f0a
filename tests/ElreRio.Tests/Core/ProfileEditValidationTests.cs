/*
 * Checks profile-edit validation through a handler that records, in call order, the name of each
 * field reported as failing.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels.Models.ProfileEdit;

namespace ElreRio.Tests.Core
{
    public class ProfileEditValidationTests
    {
        class Fields : IProfileValidationErrorHandler
        {
            public List<string> Failed { get; } = new List<string>();

            /// <summary>
            /// Clearing the list here means each Validate call's list holds only that call's
            /// failures.
            /// </summary>
            public void StartValidating() => Failed.Clear();
            public void OnValidateFirstNameFailed(string message) => Failed.Add("FirstName");
            public void OnValidateLastNameFailed(string message) => Failed.Add("LastName");
            public void OnValidateEmailFailed(string message) => Failed.Add("Email");
            public void OnValidatePhoneNumberFailed(string message) => Failed.Add("PhoneNumber");
            public void OnValidateNRICFailed(string message) => Failed.Add("NRIC");
            public void OnValidateDOBFailed(string message) => Failed.Add("DOB");
        }

        static User Ann() => new User { FirstName = "Ann", LastName = "Tan", Email = "ann@example.com", NRIC = "S1234567D", DOB = new DateTime(1990, 5, 1) };

        [Fact]
        public void AFilledProfilePasses()
        {
            var fields = new Fields();
            // With Provider "Email", the missing phone number is not reported.
            Assert.True(new ProfileEditModel { User = Ann(), Provider = "Email", ValidationErrorHandler = fields }.Validate());
            Assert.Empty(fields.Failed);
        }

        [Fact]
        public void EachBadFieldIsReported()
        {
            var user = Ann();
            // A last name of one space counts as missing. The seven-digit NRIC and tomorrow's date
            // are refused, and with Provider "PhoneNumber" the absent number is refused too.
            user.LastName = " ";
            user.NRIC = "1234567";
            user.DOB = DateTime.Today.AddDays(1);
            user.PhoneNumber = null;
            var fields = new Fields();

            Assert.False(new ProfileEditModel { User = user, Provider = "PhoneNumber", ValidationErrorHandler = fields }.Validate());
            // The list's order is the order in which Validate reports the fields. First name and
            // email stay valid and are absent.
            Assert.Equal(new[] { "LastName", "PhoneNumber", "NRIC", "DOB" }, fields.Failed);
        }
    }
}
