using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace ElreRio.Tests.Core
{
    public class MyBookingsTests
    {
        [Fact]
        public void TheListHoldsEveryPageOfTheAgentsBookings()
        {
            var agents = new List<string>();
            var host = new CoreHost((method, args) =>
            {
                var take = (int)args[0];
                var skip = (int)args[1];
                agents.Add((string)args[2]);
                // Serves slices of b0 to b24. With take 20 and skip 20 this is Range(20, 5),
                // giving b20 to b24; with skip 25 or more the count clamps to 0 rather than going
                // negative, so the page is empty.
                return Enumerable.Range(skip, Math.Max(0, Math.Min(take, 25 - skip))).Select(i => new Booking { BookingId = "b" + i }).ToList();
            });
            host.Add(new BookingManager());
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var viewModel = new MyBookingsViewModel();
            var loaded = new ManualResetEventSlim();
            viewModel.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(MyBookingsViewModel.Bookings)) loaded.Set(); };

            viewModel.LoadBookings("agent-1");

            Assert.True(loaded.Wait(5000));
            Assert.Equal(Enumerable.Range(0, 25).Select(i => "b" + i), viewModel.Bookings.Select(b => b.BookingId));
            Assert.All(agents, agent => Assert.Equal("agent-1", agent));
        }
    }
}
