/*
 * Tests the Outstanding tab for two demo users. novak is in accommodation, sees receivables
 * between two dates with an alert or check mark, and opens one's detail. svobodova is not, so she
 * sees a message with a retry button. Between steps the tests change the server's users directly
 * through the store.
 */
using System;
using System.Linq;
using OrderingServer;
using Symenex.Common.Utils;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>The Receivables tab (Outstanding) and a receivable's detail (J19).</summary>
	public class ReceivablesTests : AppTests
	{
		private User DemoUser(string login) => Store.Tenants["demo"].Users.Single(u => u.Login == login);

		/// <summary>Logs in to the demo provider and opens the Receivables tab; returns the screen.</summary>
		private string OpenReceivables(string user, string password)
		{
			ChooseProvider();
			LogIn(user, password);
			return OpenTab("Outstanding");
		}

		[Fact]
		public void AUserInAccommodationSeesTheReceivablesBetweenTheDatesAndOpensOne()
		{
			// Changed before logging in, so the tab's first load already sees receivable 12 with
			// nothing left to pay.
			DemoUser("novak").Receivables.Single(r => r.Id == 12).AmountRemaining = 0;

			var screen = OpenReceivables("novak", "heslo");
			var due = DateTime.Today.AddDays(2).ToString("d.MM.yyyy");
			Assert.Contains($"] 3,500.00 Kč | {due} | {FontAwesomeIcons.Alert}", screen);
			Assert.Contains($"] 200.00 Kč | {FontAwesomeIcons.Check}", screen);

			screen = Tap("3,500.00 Kč");
			Assert.Contains("Description | Dormitory rent", screen);
			Assert.Contains("Remaining amount | 1500 Kč", screen);
			Assert.Contains("Created from | dormitory office", screen);

			Phone.Do("back");
			screen = Phone.Do($"date {Phone.Find("date:")} {DateTime.Today.AddDays(-5):yyyy-MM-dd}");
			Assert.DoesNotContain("3,500.00 Kč", screen);
			Assert.Contains("200.00 Kč", screen);
		}

		[Fact]
		public void AUserNotInAccommodationSeesTheMessageAndARetryThatChecksAgain()
		{
			var lines = OpenReceivables("svobodova", "heslo2").Split('\n').ToList();
			var message = lines.IndexOf("I request a delivery by by post to address:");
			// The line after the message is a numbered button with no text, the retry; its number
			// is cut out of the brackets to tap it.
			Assert.Matches(@"^\[\d+\] $", lines[message + 1]);

			// A retry while still not in accommodation shows the message again, not a cancelled load.
			lines = Phone.Do("tap " + lines[message + 1].Trim().Trim('[', ']')).Split('\n').ToList();
			message = lines.IndexOf("I request a delivery by by post to address:");
			Assert.Matches(@"^\[\d+\] $", lines[message + 1]);

			// With accommodation set on the server's user, the next retry loads the list, which is
			// empty, and both the message and the blank retry button go.
			DemoUser("svobodova").Accommodation = true;
			var screen = Phone.Do("tap " + lines[message + 1].Trim().Trim('[', ']'));
			Assert.Contains("Sorry, we could found any item to the list.", screen);
			Assert.DoesNotContain("I request a delivery", screen);
			Assert.DoesNotMatch(@"(?m)^\[\d+\] $", screen);
		}
	}
}
