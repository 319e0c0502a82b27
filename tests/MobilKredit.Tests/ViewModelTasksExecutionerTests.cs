/*
 * Checks that the executioner keeps one queued load at a time: starting a second load cancels the
 * first through its token, and the second's result still comes back.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging.Abstractions;
using MobilKredit.Exceptions;
using MobilKredit.Services;
using Xunit;

namespace MobilKredit.Tests
{
    public class ViewModelTasksExecutionerTests
    {
        [Fact]
        public async Task ANewLoadCancelsTheOneStillRunning()
        {
            var executioner = new ViewModelTasksExecutioner(new ViewModelsCancellationTokensQueueService(),
                NullLogger<ViewModelTasksExecutioner>.Instance, null);

            // This task never ends on its own; only a cancelled token finishes it.
            var first = executioner.ExecuteTaskWithQueue(token => Task.Delay(Timeout.Infinite, token));
            Assert.Equal(1, await executioner.ExecuteTaskWithQueue(token => Task.FromResult(1)));

            // The first load can only end by being cancelled, which reaches the page as a network error.
            await Assert.ThrowsAsync<NetworkErrorException>(() => first.WaitAsync(TimeSpan.FromSeconds(5)));
        }
    }
}
