/*
 * Runs a view model's asynchronous work under a fresh cancellation token from the queue service
 * and turns failures into user-facing errors. Each run awaits TerminateOldLoading, creates a token
 * source, passes its token to the action and disposes the source afterwards. Three exception types
 * are logged and rethrown unchanged, and session expiry shows a dialog. Most listed network and
 * server errors are logged and replaced by NetworkErrorException carrying a text from
 * Resources.MobilKredit. The other overloads only bind arguments and forward to the two core
 * methods.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MobilKredit.Symenex.Models;
using MobilKredit.Exceptions;
using MobilKredit.Resources;

namespace MobilKredit.Services
{
    public class ViewModelTasksExecutioner : IDisposable
    {
        private readonly ILogger<ViewModelTasksExecutioner> _logger;
        private readonly ShowSessionExpiredService _showSessionExpiredService;

        /// <summary>
        /// Exposed to callers through this property; Dispose of this class also disposes it, so the
        /// executioner acts as its owner.
        /// </summary>
        public ViewModelsCancellationTokensQueueService ViewModelsCancellationTokensQueueService { get; }

        public ViewModelTasksExecutioner(
            ViewModelsCancellationTokensQueueService viewModelsCancellationTokensQueueService,
            ILogger<ViewModelTasksExecutioner> logger,
            ShowSessionExpiredService showSessionExpiredService)
        {
            _logger = logger;
            _showSessionExpiredService = showSessionExpiredService;
            ViewModelsCancellationTokensQueueService = viewModelsCancellationTokensQueueService;
        }

        /// <summary>
        /// Generic core that logs at error level, whereas the Task overload logs the same cases at
        /// debug level. Exceptions not caught below, and a WebException with any status other than
        /// ConnectFailure, leave unchanged.
        /// </summary>
        public async Task<TRes> ExecuteTaskWithQueue<TRes>(Func<CancellationToken, Task<TRes>> action)
        {
            // Awaited before the new source is created, so this step finishes before the action's
            // token exists.
            await ViewModelsCancellationTokensQueueService.TerminateOldLoading();
            // The source is owned here and disposed in finally on every path, rethrows included.
            var cts = await ViewModelsCancellationTokensQueueService.CreateTokenSource();

            try
            {
                return await action(cts.Token);
            }
            catch (DeleteInsertOrderException ex)
            {
                // A bare throw keeps the original stack and type, so callers can still catch
                // DeleteInsertOrderException, AuthenticationFailedException or
                // UnauthorizedException themselves.
                _logger.LogError(exception: ex, message: $"Delete or insert order has failed. ");
                throw;
            }
            catch (AuthenticationFailedException ex)
            {
                _logger.LogError(exception: ex, message: $"Authentication failed please enter valid credentials.");
                throw;
            }
            catch (UnauthorizedException ex)
            {
                _logger.LogError(exception: ex, message: $"Authorization failed.");
                throw;
            }
            catch (OperationCanceledException ex)
            {
                // C# takes the first matching catch, so this clause also handles
                // TaskCanceledException and any other OperationCanceledException subclass,
                // whichever token caused it.
                _logger.LogError(exception: ex, message: $"Operation cancelled cancellation token has stopped operation.");
                // The cancellation is replaced by NetworkErrorException, so callers see a network
                // error rather than a cancellation.
                throw new NetworkErrorException(Resources.MobilKredit.OperationCanceledMessage);
            }
            catch (ConnectionTimeoutException ex)
            {
                _logger.LogError(exception: ex, message: $"Operation cancelled due to timeout expired.");
                throw new NetworkErrorException(Resources.MobilKredit.OperationCanceledDueToTimeoutMessage);
            }
            catch (ServerIsNotUpdatedException ex)
            {
                _logger.LogError(exception: ex, message: $"Server is not updated some actions may not work.");
                throw new NetworkErrorException(Resources.MobilKredit.ServerIsNotUpdatedException);
            }
            catch (SSLBypassException ex)
            {
                _logger.LogError(exception: ex, message: $"SSL is not working properly.");
                throw new NetworkErrorException(Resources.MobilKredit.SSLBypassException);
            }
            catch (InstallationNotFoundException ex)
            {
                _logger.LogError(exception: ex, message: ex.Message);
                // Unlike most cases, the original message is appended to the resource text after a
                // space, and that message is also what gets logged.
                throw new NetworkErrorException(Resources.MobilKredit.InstalationNotFoundException + " " + ex.Message);
            }
            catch (Exception404 ex)
            {
                _logger.LogError(exception: ex, message: $"Operation not found.");
                throw new NetworkErrorException(Resources.MobilKredit.OperationNotFound);
            }
            catch (SessionUserNotLoggedInException ex)
            {
                // Nothing is logged here: the session-expired dialog is awaited first, and only
                // then is the exception's own message rethrown as NetworkErrorException.
                await _showSessionExpiredService.ShowSessionExpiredDialog(ex);
                throw new NetworkErrorException(ex.Message);
            }
            catch (Exception500 ex)
            {
                _logger.LogError(exception: ex, message: $"Exception on the server side.");
                throw new NetworkErrorException(Resources.MobilKredit.ServerSideException500 + " " + ex.Message);
            }
            catch (HttpRequestException ex)
            {
                _logger.LogError(exception: ex, message: $"HttpRequestException");
                // Every HttpRequestException, whatever its cause, is reported as no internet
                // connection.
                throw new NetworkErrorException(Resources.MobilKredit.NoInternetConnection);
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.ConnectFailure)
            {
                // Only ConnectFailure matches the filter, and this case is not logged; a
                // WebException with another status skips this clause and propagates as thrown.
                throw new NetworkErrorException(Resources.MobilKredit.NoInternetConnection);
            }
            finally
            {
                // Runs after the action completes or after any catch rethrows; a token the action
                // keeps beyond this point belongs to a disposed source.
                cts.Dispose();
            }
        }

        /// <summary>
        /// Task counterpart of the method above, with the same catch list and mapping but logging
        /// each case at debug level.
        /// </summary>
        public async Task ExecuteTaskWithQueue(Func<CancellationToken, Task> action)
        {
            await ViewModelsCancellationTokensQueueService.TerminateOldLoading();
            var cts = await ViewModelsCancellationTokensQueueService.CreateTokenSource();

            try
            {
                await action(cts.Token);
            }
            catch (DeleteInsertOrderException ex)
            {
                _logger.LogDebug(exception: ex, message: $"Delete or insert order has failed. ");
                throw;
            }
            catch (AuthenticationFailedException ex)
            {
                _logger.LogDebug(exception: ex, message: $"Authentication failed please enter valid credentials.");
                throw;
            }
            catch (UnauthorizedException ex)
            {
                _logger.LogDebug(exception: ex, message: $"Authorization failed.");
                throw;
            }
            catch (OperationCanceledException ex)
            {
                _logger.LogDebug(exception: ex, message: $"Operation cancelled cancellation token has stopped operation.");
                throw new NetworkErrorException(Resources.MobilKredit.OperationCanceledMessage);
            }
            catch (ConnectionTimeoutException ex)
            {
                _logger.LogDebug(exception: ex, message: $"Operation cancelled due to timeout expired.");
                throw new NetworkErrorException(Resources.MobilKredit.OperationCanceledDueToTimeoutMessage);
            }
            catch (ServerIsNotUpdatedException ex)
            {
                _logger.LogDebug(exception: ex, message: $"Server is not updated some actions may not work.");
                throw new NetworkErrorException(Resources.MobilKredit.ServerIsNotUpdatedException);
            }
            catch (SSLBypassException ex)
            {
                _logger.LogDebug(exception: ex, message: $"SSL is not working properly.");
                throw new NetworkErrorException(Resources.MobilKredit.SSLBypassException);
            }
            catch (InstallationNotFoundException ex)
            {
                _logger.LogDebug(exception: ex, message: ex.Message);
                throw new NetworkErrorException(Resources.MobilKredit.InstalationNotFoundException + " " + ex.Message);
            }
            catch (Exception404 ex)
            {
                _logger.LogDebug(exception: ex, message: $"Operation not found.");
                throw new NetworkErrorException(Resources.MobilKredit.OperationNotFound);
            }
            catch (SessionUserNotLoggedInException ex)
            {
                // Awaiting the dialog inside the catch delays the rethrow until the dialog task
                // completes.
                await _showSessionExpiredService.ShowSessionExpiredDialog(ex);
                throw new NetworkErrorException(ex.Message);
            }
            catch (Exception500 ex)
            {
                _logger.LogDebug(exception: ex, message: $"Exception on the server side.");
                throw new NetworkErrorException(Resources.MobilKredit.ServerSideException500 + " " + ex.Message);
            }
            catch (HttpRequestException ex)
            {
                _logger.LogDebug(exception: ex, message: $"HttpRequestException");
                throw new NetworkErrorException(Resources.MobilKredit.NoInternetConnection);
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.ConnectFailure)
            {
                throw new NetworkErrorException(Resources.MobilKredit.NoInternetConnection);
            }
            finally
            {
                cts.Dispose();
            }
        }

        /// <summary>
        /// Binds value into a closure and forwards it. The lambda returns Task, so overload
        /// resolution picks the non-generic core. For example, ExecuteTaskWithQueue(id, (x, t)
        /// =&gt; Save(x, t)) runs Save(id, token).
        /// </summary>
        public Task ExecuteTaskWithQueue<T>(T value, Func<T, CancellationToken, Task> action) =>
            ExecuteTaskWithQueue(t => action.Invoke(value, t));

        /// <summary>
        /// Same binding, but the lambda returns Task&lt;T2&gt;, so the generic core is chosen and
        /// its result is passed back.
        /// </summary>
        public Task<T2> ExecuteTaskWithQueue<T, T2>(T value, Func<T, CancellationToken, Task<T2>> action) =>
            ExecuteTaskWithQueue(t => action.Invoke(value, t));

        /// <summary>
        /// This and the next two overloads bind two, three or four values, with the token passed as
        /// the delegate's last argument.
        /// </summary>
        public Task<TRet> ExecuteTaskWithQueue<T1, T2, TRet>(T1 valueT1, T2 valueT2, Func<T1, T2, CancellationToken, Task<TRet>> action) =>
            ExecuteTaskWithQueue(t => action.Invoke(valueT1, valueT2, t));

        public Task<TRet> ExecuteTaskWithQueue<T1, T2, T3, TRet>(T1 valueT1, T2 valueT2, T3 valueT3, Func<T1, T2, T3, CancellationToken, Task<TRet>> action) =>
            ExecuteTaskWithQueue(t => action.Invoke(valueT1, valueT2, valueT3, t));

        public Task<TRet> ExecuteTaskWithQueue<T1, T2, T3, T4, TRet>(T1 valueT1, T2 valueT2, T3 valueT3, T4 valueT4, Func<T1, T2, T3, T4, CancellationToken, Task<TRet>> action) =>
            ExecuteTaskWithQueue(t => action.Invoke(valueT1, valueT2, valueT3, valueT4, t));

        /// <summary>
        /// From here on the token is not the last argument. It is first here, second in the next
        /// overload and third in the one after, to match delegates whose token is not at the end.
        /// </summary>
        public Task<TRes> ExecuteTaskWithQueue<T1, TRes>(T1 valueT1, Func<CancellationToken, T1, Task<TRes>> action) =>
            ExecuteTaskWithQueue(t => action.Invoke(t, valueT1));

        public Task<TRes> ExecuteTaskWithQueue<T1, T2, TRes>(T1 valueT1, T2 valueT2, Func<T1, CancellationToken, T2, Task<TRes>> action) =>
            ExecuteTaskWithQueue(t => action.Invoke(valueT1, t, valueT2));

        public Task<TRes> ExecuteTaskWithQueue<T1, T2, T3, TRes>(T1 valueT1, T2 valueT2, T3 valueT3, Func<T1, T2, CancellationToken, T3, Task<TRes>> action) =>
            ExecuteTaskWithQueue(t => action.Invoke(valueT1, valueT2, t, valueT3));

        /// <summary>
        /// Disposes the injected queue service when it is not null, so the executioner's lifetime
        /// also ends the service's.
        /// </summary>
        public void Dispose()
        {
            ViewModelsCancellationTokensQueueService?.Dispose();
        }
    }
}
