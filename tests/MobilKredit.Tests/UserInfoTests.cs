using System;
using System.Linq;
using Symenex.Common.Utils;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The balance on the tabs' user bar and the user's information (J15); the messages, their
	/// unread sign and reading one (J16).
	/// </summary>
	public class UserInfoTests : AppTests
	{
		/// <summary>The sign ends with the pulse it is in; waits for it to go.</summary>
		private string WaitUntilGone(string text)
		{
			var end = DateTime.UtcNow.AddSeconds(10);
			string screen;
			while ((screen = Phone.Do("show")).Contains(text) && DateTime.UtcNow < end)
			{
			}
			return screen;
		}

		[Fact]
		public void TheUserBarShowsTheBalanceAndOpensTheUsersInformation()
		{
			StartWith("demo");
			LogIn();
			var screen = OpenTab("History");
			var bar = screen.Split('\n').Single(l => l.Contains("Jan Novák"));
			var balance = bar.Split(" | ")[^2];

			screen = Tap("Jan Novák");
			Assert.Contains("== User information ==", screen);
			Assert.Contains("User | Jan Novák", screen);
			Assert.Contains($"Balance | {balance} Kč", screen);
			Assert.Contains("Balance after operation (CZK) | ", screen);
			Assert.Equal(2, screen.Split('\n').Count(l => l.Contains("Voucher count:")));
		}

		[Fact]
		public void UnreadMessagesShowTheSignUntilTheMessageIsRead()
		{
			// novak has one unread message; shown after the login, as the setting asks.
			StartWith("demo", storage => storage.SetShowMessagesAfterStartup(true));
			var screen = LogIn();
			Assert.Contains("== User information ==", screen);
			// Come back to, the menu loads again; the canteen picked over the messages went to that page, so it asks again.
			Phone.Do("back");
			Tap("Main canteen");

			// The tab's refresh ends while the sign pulses: its orders open again.
			OpenTab("Meal order");
			Assert.Contains("(red) | Jan Novák", Phone.WaitFor("(red) | Jan Novák"));
			Assert.Contains("== Order information ==", Tap("| Lunch"));
			Phone.Do("back");

			screen = Tap("Jan Novák");
			Assert.Contains(FontAwesomeIcons.CloseMail + " | Main canteen | Your credit", screen);
			screen = Phone.Do("pick " + Phone.Find("Your credit"));
			Assert.Contains("== Message from catering ==", screen);
			Assert.Contains("Main canteen", screen);
			Assert.Contains("Your credit is running low, please top up.", screen);

			screen = Phone.Do("back");
			Assert.Contains(FontAwesomeIcons.OpenMail + " | Main canteen | Your credit", screen);

			// Opening a message read long ago leaves its read date as it is.
			var message = Store.Tenants["demo"].Users.Single(u => u.Login == "novak").Sms.Single(m => m.Text.StartsWith("The canteen"));
			var readDate = message.ReadDate;
			Assert.Contains("The canteen is closed on the national holiday.", Phone.Do("pick " + Phone.Find("The canteen")));
			screen = Phone.Do("back");
			Assert.Contains(FontAwesomeIcons.OpenMail + " | Main canteen | The canteen", screen);
			Assert.Equal(readDate, message.ReadDate);

			Phone.Do("back");
			OpenTab("History");
			screen = WaitUntilGone("(red)");
			Assert.Contains("Jan Novák", screen);
			Assert.DoesNotContain("(red)", screen);
		}
	}
}
