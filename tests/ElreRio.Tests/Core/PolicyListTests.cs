using System;
using System.Collections.Generic;
using System.Threading;
using Dorveza.Core.Interfaces.Views;
using Xunit;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace ElreRio.Tests.Core
{
    public class PolicyListTests
    {
        /// <summary>
        /// Checks that a failed policy fetch does not stick to a claim row. The first server call
        /// times out, and the first tap ends with the loading dialog hidden; a second tap fetches
        /// the policy again and opens the claim form once.
        /// </summary>
        [Fact]
        public void ARowWhosePolicyFailedToLoadOpensTheClaimFormOnTheNextTap()
        {
            var asked = new List<string>();
            var host = new CoreHost((method, args) =>
            {
                asked.Add((string)args[0]);
                // Only the first fetch fails, so the retry on the second tap gets a policy.
                if (asked.Count == 1)
                    throw new TimeoutException("no network");
                return new Policy { PolicyId = (string)args[0], CompanyPolicyNumber = "HL-778812" };
            });
            var loadings = 0;
            host.Add(new PolicyManager(), CoreHost.Proxy<IDialogServiceEx>((method, args) =>
            {
                if (method == nameof(IDialogServiceEx.HideLoading))
                    Interlocked.Increment(ref loadings);
                return null;
            }));
            var opened = new List<object[]>();
            var row = new PolicyListItemViewModel
            {
                Policy = new Policy { PolicyId = "p1" },
                Navigator = CoreHost.Proxy<INavigator>((method, args) => { opened.Add(args); return null; }),
            };

            row.NavigateToCreateClaimCommand.Execute(null);
            // The second tap waits for the first to finish so the two never overlap.
            Assert.True(SpinWait.SpinUntil(() => loadings == 1, 5000));
            row.NavigateToCreateClaimCommand.Execute(null);

            Assert.True(SpinWait.SpinUntil(() => opened.Count == 1, 5000));
            // Both taps asked for p1, so the failure did not stop a fresh request.
            Assert.Equal(new[] { "p1", "p1" }, asked);
            Assert.Equal((int)ScreenKey.CreateClaim, opened[0][0]);
        }
    }
}
