/*
 * Logs in by card number through a proxy aimed at the demo provider's ordering address, then reads
 * the holder's name back from the server.
 */
using System.Threading.Tasks;
using Xunit;

namespace MobilKredit.Tests
{
	public class LoginByCardTests : StandInTests
	{
		[Fact]
		public async Task ACardNumberLogsInItsHolder()
		{
			var proxy = await ProviderAsync("demo");
			await proxy.LoginByCardAsync("1234567890", null, null, default);
			Assert.Equal("Jan Novák", (await proxy.GetUserInfoAsync(default)).Name);
		}
	}
}
