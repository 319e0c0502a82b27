/*
 * Runs remote calls and converts their failures into the app's exception types, so the services
 * above only see domain errors. Both CallHttp overloads share one catch order: Polly timeouts,
 * server fault responses, a session-state InvalidOperationException recognised by its message
 * prefix, then any other exception, which is reported to App Center Crashes before BaseException
 * classifies it. Exceptions400 maps the server's fault codes.
 */
using Symenex.Common;
using Microsoft.AppCenter.Crashes;
using MobilKredit.Symenex.Models;
using MobilKredit.Exceptions;
using Polly.Timeout;
using System;
using System.Net;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace MobilKredit.Services
{
    public class HttpClientCallerService
    {
        /// <summary>
        /// Substrings searched for in HttpRequestException messages to tell status and cause apart.
        /// </summary>
        private const string e401 = "401";
        private const string e404 = "404";
        private const string e401_ApiKey = "HttpHeader ApiKey";
        private const string eSSL = "SSL";
        public HttpClientCallerService()
        {
        }

        /// <summary>
        /// Used for calls with no result; on success it returns normally, otherwise it always
        /// rethrows a translated or original exception.
        /// </summary>
        public async Task CallHttp(Func<Task> call, string name = null)
        {
            try
            {
                await call();
            }
            catch (TimeoutRejectedException e)
            {
                throw new ConnectionTimeoutException(string.Empty, e);
            }
            catch (Exception400 ex)
            {
                throw Exceptions400(ex);
            }
            catch (System.InvalidOperationException ex) when (ex.Message.StartsWith("Session dosud není zadána"))
            {
                throw new SessionUserNotLoggedInException(ex.Message, ex);
            }
            catch (System.Exception ex)
            {
                // Only unclassified failures are reported to crash analytics; timeouts, fault
                // responses and session errors are rethrown without tracking.
                Crashes.TrackError(ex);
                throw BaseException(ex);
            }
        }

        public async Task<T> CallHttp<T>(Func<Task<T>> call, string name = null)
        {
            try
            {
                return await call();

            }
            catch (TimeoutRejectedException e)
            {
                throw new ConnectionTimeoutException(string.Empty, e);
            }
            catch (Exception400 ex)
            {
                throw Exceptions400(ex);
            }
            catch (System.InvalidOperationException ex) when (ex.Message.StartsWith("Session dosud není zadána"))
            {
                throw new SessionUserNotLoggedInException(ex.Message, ex);
            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
                throw BaseException(ex);
            }
        }

        private System.Exception BaseException(System.Exception ex)
        {
            switch (ex)
            {
                case HttpRequestException e:
                    // The API-key check must come before the plain 401 check, since such a message
                    // also contains 401; a message with both 401 and HttpHeader ApiKey yields
                    // ServerIsNotUpdatedException, not UnauthorizedException.
                    if (e.Message.Contains(e401) && e.Message.Contains(e401_ApiKey))
                    {
                        return new ServerIsNotUpdatedException(ex.Message, ex);
                    }

                    if (e.Message.Contains(e401))
                    {
                        return new UnauthorizedException(ex.Message, ex);
                    }

                    if (e.Message.Contains(e404))
                    {
                        return new Exception404(ex.Message, ex);
                    }

                    if (e.Message.Contains(eSSL))
                    {
                        return new SSLBypassException(ex.Message, ex);
                    }

                    // An HTTP error with none of the known markers is returned unchanged, and the
                    // inner-exception checks below are skipped.
                    return ex;
            }

            // Non-HTTP exceptions are classified by their inner exception; a WebException timeout
            // becomes ConnectionTimeoutException, and any other WebException is returned in place
            // of the outer one.
            switch (ex.InnerException)
            {
                case AuthenticationException e:
                    throw new AuthenticationFailedException(e.Message, e);
                case WebException e:

                    if (e.Status == WebExceptionStatus.Timeout)
                    {
                        return new ConnectionTimeoutException(e.Message, e);
                    }

                    return e;
            }

            return ex;
        }

        private System.Exception Exceptions400(Exception400 ex)
        {
            Guard.ArgumentNotNull(ex, nameof(ex));

            // A response without a fault object or error code is returned as the original
            // Exception400; insert and delete order errors share one exception type.
            var faultType = ex.ErrorCodeFault?.ErrorCode;
            if (faultType != null)
            {
                switch (faultType)
                {
                    case FaultErrorCode.InsertOrderError:
                    case FaultErrorCode.DeleteOrderError:
                        return new DeleteInsertOrderException(ex.ErrorCodeFault.Message, ex);
                    case FaultErrorCode.InstallationNotFound:
                        return new InstallationNotFoundException(ex.ErrorCodeFault.Message, ex);
                    case FaultErrorCode.LoginFailed: // bad user name or password, or a session user that is not valid
                        return new AuthenticationFailedException(ex.ErrorCodeFault.Message, ex);
                    case FaultErrorCode.SessionUserNotLoggedIn:
                        return new SessionUserNotLoggedInException(ex.ErrorCodeFault.Message, ex);
                    case FaultErrorCode.ChargeAccountIsNotValidError:
                        return new ChargeAccountIsNotValidException(ex.ErrorCodeFault.Message, ex);
                    default:
                        return ex;
                }
            }

            return ex;
        }
    }
}
