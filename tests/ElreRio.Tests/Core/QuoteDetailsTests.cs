using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dorveza.Core.Interfaces.Views;
using Xunit;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace ElreRio.Tests.Core
{
    public class QuoteDetailsTests
    {
        [Fact]
        public void AConfirmedDeleteRemovesTheQuoteAndLeavesItsPage()
        {
            var deleted = new List<string>();
            var host = new CoreHost((method, args) =>
            {
                deleted.Add((string)args[0]);
                return null;
            });
            var wentBack = new ManualResetEventSlim();
            host.Add(new QuoteManager(), CoreHost.Proxy<IDialogServiceEx>((method, args) =>
            {
                // Calls back any Action<bool> argument with true, as if the user had confirmed.
                args.OfType<Action<bool>>().FirstOrDefault()?.Invoke(true);
                return null;
            }));
            // A plain SynchronizationContext runs posted work on the thread pool, so what the view
            // model posts back runs without a UI thread.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var viewModel = new QuoteDetailsViewModel
            {
                Navigator = CoreHost.Proxy<INavigator>((method, args) =>
                {
                    if (method == nameof(INavigator.GoBack))
                        wentBack.Set();
                    return null;
                }),
            };

            viewModel.DeleteQuote(new Quote { QuoteId = "q1" });

            Assert.True(wentBack.Wait(5000));
            // Exactly one delete, for q1.
            Assert.Equal(new[] { "q1" }, deleted);
        }
    }
}
