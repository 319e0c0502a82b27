using System;
using Microsoft.Extensions.Logging.Abstractions;
using MobilKredit.Models;
using MobilKredit.Services;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The Receipts tab and a receipt's preview (J18), shown only where the provider sells at its
	/// terminals.
	/// </summary>
	public class ReceiptsTests : AppTests
	{
		/// <summary>Starts the app on the provider's LoginPage and logs in; returns the main page.</summary>
		private string LogIn(string provider, string user, string password)
		{
			new SecureStorage(NullLogger<SecureStorage>.Instance).SetOperator(new InstallationInfo { Key = provider, Name = provider, ServerUrl = "https://ordering-server.example/ordering.svc/" + provider }).Wait();
			Restart();
			Type("(User)", user);
			Type("(Password)", password);
			var screen = Tap("] Login");
			return screen.Contains("Main canteen") ? Tap("Main canteen") : screen;
		}

		[Fact]
		public void TheReceiptsBetweenTheTwoDatesOpenTheirPreviewAndARangeWithoutAnyShowsNoItems()
		{
			LogIn("demo", "novak", "heslo");

			var screen = Phone.Do("tab " + Phone.Find("tab: Receipts"));
			Assert.Contains("Buffet | ", screen);
			Assert.Contains("| 900002", screen);

			screen = Tap("| 900001");
			Assert.Contains("== Receipt ==", screen);
			Assert.Contains("Receipt 900001", screen);
			Assert.Contains("2 x Croissant", screen);
			Assert.Contains("Total 61.00", screen);

			Phone.Do("back");
			screen = Phone.Do($"date {Phone.Find("date:") + 1} {DateTime.Today.AddDays(-5):yyyy-MM-dd}");
			Assert.DoesNotContain("900001", screen);
			Assert.Contains("Sorry, we could found any item", screen);
		}

		[Fact]
		public void AProviderWithoutSalesHasNoReceiptsTab()
		{
			var screen = LogIn("north", "kral", "heslo");

			Assert.Contains("tab: Menu *", screen);
			Assert.DoesNotContain("tab: Receipts", screen);
		}
	}
}
