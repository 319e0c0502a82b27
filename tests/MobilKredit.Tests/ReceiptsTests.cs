/*
 * Checks that the demo provider's Receipts tab lists receipts, opens one's preview and empties
 * when the dates are narrowed, and that the north provider shows no such tab after login.
 */
using System;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The Receipts tab and a receipt's preview (J18), shown only where the provider sells at its
	/// terminals.
	/// </summary>
	public class ReceiptsTests : AppTests
	{
		[Fact]
		public void TheReceiptsBetweenTheTwoDatesOpenTheirPreviewAndARangeWithoutAnyShowsNoItems()
		{
			StartWith("demo");
			LogIn();

			var screen = OpenTab("Receipts");
			Assert.Contains("Buffet | ", screen);
			Assert.Contains("| 900002", screen);

			screen = Tap("| 900001");
			Assert.Contains("== Receipt ==", screen);
			Assert.Contains("Receipt 900001", screen);
			Assert.Contains("2 x Croissant", screen);
			Assert.Contains("Total 61.00", screen);

			Phone.Do("back");
			// Sets the picker numbered one after the "date:" line to five days ago, which leaves
			// receipt 900001 outside the range.
			screen = Phone.Do($"date {Phone.Find("date:") + 1} {DateTime.Today.AddDays(-5):yyyy-MM-dd}");
			Assert.DoesNotContain("900001", screen);
			Assert.Contains("Sorry, we could found any item", screen);
		}

		[Fact]
		public void AProviderWithoutSalesHasNoReceiptsTab()
		{
			StartWith("north");
			var screen = LogIn("kral", "heslo");

			Assert.Contains("tab: Menu *", screen);
			Assert.DoesNotContain("tab: Receipts", screen);
		}
	}
}
