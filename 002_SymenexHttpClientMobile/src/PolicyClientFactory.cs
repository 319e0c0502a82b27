/*
 * Builds a Polly policy for HTTP calls that retries transient failures with exponential backoff
 * inside one overall timeout.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Timeout;

namespace Symenex.HttpClientMobile
{
    public class PolicyClientFactory
    {
        private readonly ILogger<PolicyClientFactory> _logger;

        public PolicyClientFactory(ILogger<PolicyClientFactory> logger)
        {
            _logger = logger;
        }

        public Polly.Wrap.AsyncPolicyWrap<HttpResponseMessage> CreatePolicy(TimeSpan timeout, int numberOfAttempts)
        {
            AsyncTimeoutPolicy timeoutPolicy = Policy.TimeoutAsync(timeout);
            // numberOfAttempts counts retries, so a call runs up to numberOfAttempts + 1 times;
            // waits are 2^n seconds, so three retries wait 2, 4, then 8 seconds.
            var retryPolicy = CreateBasicPolicy()
                .WaitAndRetryAsync(numberOfAttempts, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                    (request, delay, retryCount, context) =>
                    {
                        // Exception is null when a status-code result triggered the retry, which
                        // leaves the message blank.
                        _logger.LogDebug(
                            $"Retry {retryCount} after {delay.Seconds} seconds delay due to {request.Exception?.Message}");
                    });
            // Timeout is the outer policy, so it bounds the whole sequence of tries and waits, not
            // each single try.
            return timeoutPolicy.WrapAsync(retryPolicy);
        }

        private PolicyBuilder<HttpResponseMessage> CreateBasicPolicy()
        {
            var httpStatusCodesToRetry = new[]
            {
                HttpStatusCode.RequestTimeout,
                HttpStatusCode.InternalServerError,
                HttpStatusCode.BadGateway,
                HttpStatusCode.ServiceUnavailable,
                HttpStatusCode.GatewayTimeout
            };

            // Retries on network errors, cancellations and the 408, 500, 502, 503 and 504 status
            // codes.
            return Policy
                .Handle<TimeoutException>()
                .Or<HttpRequestException>()
                .Or<OperationCanceledException>()
                .OrResult<HttpResponseMessage>(r => httpStatusCodesToRetry.Contains(r.StatusCode));
        }
    }
}
