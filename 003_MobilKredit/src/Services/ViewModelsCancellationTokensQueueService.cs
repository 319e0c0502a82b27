using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Services
{
    /// <summary>
    /// Keeps the token sources handed out for one view model's loads. Ending the old loading
    /// cancels every source handed out before, so a load that was overtaken cannot deliver its
    /// results or errors.
    /// </summary>
    public class ViewModelsCancellationTokensQueueService : IDisposable
    {
        private readonly Queue<CancellationTokenSource> _sources = new Queue<CancellationTokenSource>();

        public Task TerminateOldLoading()
        {
            lock (_sources)
            {
                while (_sources.Count > 0)
                {
                    try
                    {
                        _sources.Dequeue().Cancel();
                    }
                    catch (ObjectDisposedException)
                    {
                        // The load has already ended and disposed its source.
                    }
                }
            }

            return Task.CompletedTask;
        }

        public Task<CancellationTokenSource> CreateTokenSource()
        {
            var cts = new CancellationTokenSource();
            lock (_sources)
            {
                _sources.Enqueue(cts);
            }

            return Task.FromResult(cts);
        }

        public void Dispose()
        {
            TerminateOldLoading();
        }
    }
}
