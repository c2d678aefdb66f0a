/*
 * Checks UserManager sign-in against a server proxy. A kept sign-in is seen by a newly built
 * manager until sign-out, an unkept one only by the manager that made it, and a refused one leaves
 * nobody signed in.
 */
using Xunit;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace ElreRio.Tests.Core
{
    public class UserManagerTests
    {
        /// <summary>
        /// The proxy answers Login with a user named after the first argument when the second
        /// argument is "pw", and with null otherwise. Every other call gets null.
        /// </summary>
        static CoreHost Host() => new CoreHost((method, args) => method == "Login"
            ? (args[1] as string == "pw" ? new User { UserId = "u1", Username = (string)args[0], AccessToken = "token" } : null)
            : null);

        [Fact]
        public void AKeptSignInOutlivesTheRunUntilSignOut()
        {
            Host();
            var users = new UserManager();

            Assert.True(users.Login("ann", "pw", true));
            Assert.Equal("ann", new UserManager().CurrentUser?.Username);

            users.Logout();
            Assert.Null(users.CurrentUser);
            Assert.Null(new UserManager().CurrentUser);
        }

        [Fact]
        public void ASignInNotKeptLastsForThisRunOnly()
        {
            Host();
            var users = new UserManager();

            Assert.True(users.Login("ann", "pw", false));
            Assert.Equal("u1", users.CurrentUser.UserId);
            Assert.Null(new UserManager().CurrentUser);
        }

        [Fact]
        public void ARefusedSignInLeavesNobodySignedIn()
        {
            Host();
            var users = new UserManager();

            Assert.False(users.Login("ann", "wrong", true));
            Assert.Null(users.CurrentUser);
        }
    }
}
