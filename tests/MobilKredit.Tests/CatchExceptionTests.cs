/*
 * Checks how CatchException turns an HTTP response into an exception: a 400 or 500 with a JSON
 * body becomes Exception400 or Exception500 built from its fields, a body of another shape becomes
 * the message, and any other status returns without throwing.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using Xunit;

namespace MobilKredit.Tests
{
    public class CatchExceptionTests
    {
        /// <summary>
        /// Wraps the status and body in a response message, so each test drives CatchStatusCode
        /// without a server.
        /// </summary>
        private static Task Catch(HttpStatusCode status, string body) =>
            new CatchException().CatchStatusCode(new HttpResponseMessage(status) { Content = new StringContent(body) });

        [Fact]
        public async Task A400ObjectBecomesAnErrorCodeFaultWithItsCode()
        {
            var e = await Assert.ThrowsAsync<Exception400>(() =>
                Catch(HttpStatusCode.BadRequest, "{\"ErrorCode\":3,\"Message\":\"already ordered\"}"));
            // The body's ErrorCode 3 is expected to map to InsertOrderError.
            Assert.Equal(FaultErrorCode.InsertOrderError, e.ErrorCodeFault.ErrorCode);
            Assert.Equal("already ordered", e.ErrorCodeFault.Message);
        }

        [Theory]
        [InlineData(HttpStatusCode.BadRequest, "plain text")]
        [InlineData(HttpStatusCode.InternalServerError, "plain text")]
        public async Task ABodyThatMatchesNoShapeBecomesTheMessage(HttpStatusCode status, string body)
        {
            var e = await Assert.ThrowsAnyAsync<Exception>(() => Catch(status, body));
            Assert.IsType(status == HttpStatusCode.BadRequest ? typeof(Exception400) : typeof(Exception500), e);
            Assert.Equal(body, e.Message);
            if (e is Exception400 e400)
                Assert.Null(e400.ErrorCodeFault);
        }

        [Fact]
        public async Task A500ObjectIsReadAsSystemErrorFaultFirst()
        {
            var e = await Assert.ThrowsAsync<Exception500>(() =>
                Catch(HttpStatusCode.InternalServerError, "{\"ErrorCode\":3,\"Message\":\"Timeout\",\"FaultDescription\":\"db\"}"));
            // Message and FaultDescription joined by a new line show that the 500 body was read as
            // a system error fault.
            Assert.Equal("Timeout" + Environment.NewLine + "db", e.Message);
        }

        [Fact]
        public async Task OtherStatusesPassThrough()
        {
            await Catch(HttpStatusCode.NotFound, "missing");
            await Catch(HttpStatusCode.OK, "{}");
        }
    }
}
