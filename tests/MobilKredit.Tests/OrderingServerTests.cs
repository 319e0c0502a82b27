using System;
using System.Linq;
using System.Threading.Tasks;
using MobilKredit.Symenex.Models;
using Xunit;

namespace MobilKredit.Tests
{
	public class ProviderTests : StandInTests
	{
		[Fact]
		public async Task PublicProvidersAreListedAndAProviderGivesItsOrderingAddressByName()
		{
			var providers = await Config().GetPublicInstallationInfos(default);
			Assert.Contains(providers, p => p.Key == "demo");
			Assert.DoesNotContain(providers, p => p.Key == "private");

			var info = await Config().GetInstallationInfo("private", default);
			Assert.Equal("https://configservice.example/ordering.svc/private", info.ServerUrl);
		}

		[Fact]
		public async Task AnUnknownProviderKeyIsInstallationNotFound()
		{
			var e = await Assert.ThrowsAsync<Exception400>(() => Config().GetInstallationInfo("nobody", default));
			Assert.Equal(FaultErrorCode.InstallationNotFound, e.ErrorCodeFault.ErrorCode);
		}
	}

	public class LoginAndOrderTests : StandInTests
	{
		[Fact]
		public async Task AnOrderShowsInTheOrdersAndTheBalanceUntilItIsCancelled()
		{
			var proxy = await ProviderAsync("demo");
			await proxy.LoginAsync("novak", "heslo", default);
			var day = (await proxy.GetOrderingDatesAsync(default)).First(d => d.Stav == 1 && d.Date > DateTime.Today).Date;
			var canteen = (await proxy.GetCanteensAsync(day, default)).First().IdCanteen;
			var meal = (await proxy.GetMenuAsync(day, canteen, default)).First(m => m.UnorderableMessage == null);
			var before = (await proxy.AccountBalance(default)).DisponsibleCreditBalance;

			var order = await proxy.InsertOrderAsync(meal.IdMenuItem, default);
			Assert.Contains(await proxy.GetOrdersAsync(0, day, day, default), o => o.IdOrder == order.IdOrder);
			Assert.Equal(before - meal.Price.Value, (await proxy.AccountBalance(default)).DisponsibleCreditBalance);

			await proxy.CancelOrderAsync(order.IdOrder, default);
			Assert.DoesNotContain(await proxy.GetOrdersAsync(0, day, day, default), o => o.IdOrder == order.IdOrder);
			Assert.Equal(before, (await proxy.AccountBalance(default)).DisponsibleCreditBalance);
		}

		[Fact]
		public async Task ACardNumberLogsInItsHolder()
		{
			var proxy = await ProviderAsync("demo");
			await proxy.LoginByCardAsync("1234567890", null, null, default);
			Assert.Equal("Jan Novák", (await proxy.GetUserInfoAsync(default)).Name);
		}

		[Fact]
		public async Task AWrongPasswordIsLoginFailed()
		{
			var proxy = await ProviderAsync("demo");
			var e = await Assert.ThrowsAsync<Exception400>(() => proxy.LoginAsync("novak", "wrong", default));
			Assert.Equal(FaultErrorCode.LoginFailed, e.ErrorCodeFault.ErrorCode);
		}
	}
}
