/*
 * Runs the login journeys on the in-process phone and server: a first login from the provider
 * list, LoginPage's answers to empty and wrong fields, saved logins offered per provider, and a
 * session the server dropped, which leads back to LoginPage. The last class calls the proxy
 * directly, without any login.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using MobilKredit.Symenex.Services;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// Logging in on LoginPage (J4), with a saved login (J5), and back to it when the session has
	/// expired (J31).
	/// </summary>
	public class LoginTests : AppTests
	{
		[Fact]
		public void ANewUserLogsInToTheMainPageWithItsTabsAndIsRememberedAtTheNextStart()
		{
			ChooseProvider();
			// Turns the remember switch on, so after the restart the user name is filled in and
			// the switch is still on.
			Phone.Do("flip " + Phone.Find("switch: off"));

			var screen = LogIn("svobodova", "heslo2");

			Assert.Contains("tab: Menu *", screen);
			foreach (var tab in new[] { "Meal order", "History", "Rating", "Receipts", "Outstanding" })
				Assert.Contains("tab: " + tab, screen);
			Assert.Contains("Eva Svobodová", screen);

			screen = Restart();
			Assert.Contains("== Login ==", screen);
			Assert.Contains("entry: svobodova", screen);
			Assert.Contains("switch: on", screen);
		}

		[Fact]
		public void EmptyFieldsGiveTheAlertAndAWrongPasswordKeepsTheUserOnLoginPage()
		{
			StartWith("demo");

			var screen = Tap("] Login");
			Assert.Contains("== alert: Information ==", screen);
			Answer("Ok");

			Type("(User)", "novak");
			Type("(Password)", "wrong");
			screen = Tap("] Login");
			Assert.Contains("== Login ==", screen);
			Assert.Contains("toast:", screen);
			Assert.DoesNotContain("tab:", screen);
		}

		[Fact]
		public void ASavedLoginChosenOnLoginPageLogsIn()
		{
			// Two saved logins for different providers: only the one whose ProviderKey matches the
			// stored provider, demo, may be listed.
			var screen = StartWith("demo", storage => storage.SaveUsers(new[] {
				new SaveUsers { Login = "dvorak", Password = "heslo3", ProviderKey = "demo" },
				new SaveUsers { Login = "kral", Password = "heslo", ProviderKey = "north" } }));

			screen = Tap("Select user");
			Assert.Contains("dvorak", screen);
			Assert.DoesNotContain("kral", screen);

			screen = Tap("dvorak");
			// The canteen popup appears only when no canteen is stored for the user, so it is
			// answered only when shown.
			if (screen.Contains("== popup =="))
				screen = Tap("Main canteen");
			Assert.Contains("tab: Menu *", screen);
			Assert.Contains("Petr Dvořák", screen);
		}

		[Fact]
		public async Task ASessionTheServerNoLongerKnowsLeadsBackToLoginPage()
		{
			StartWith("private");
			Type("(User)", "host");
			Type("(Password)", "host");
			// This provider's campaigns open the rating tab first.
			Assert.Contains("tab: Rating *", Tap("] Login"));

			// The new server at the same address knows no sessions, so the refresh's request is
			// refused as not logged in.
			await RestartServerAsync();
			var screen = Phone.Do("refresh");
			Assert.Contains("== alert: Login ==", screen);
			Assert.Contains("not logged in", screen);

			screen = Answer("Ok");
			Assert.Contains("== Login ==", screen);
			Assert.Contains("entry: (User)", screen);
		}
	}

	public class HttpClientCallerServiceTests
	{
		[Fact]
		public async Task TheProxysRefusalOfACallBeforeLoginIsSessionNotLoggedIn()
		{
			// No login was made through this proxy, and CallHttp is expected to report the refused
			// call as SessionUserNotLoggedInException.
			var proxy = new OrderingProxy(null, null, new CatchException(), null, null, null);
			await Assert.ThrowsAsync<SessionUserNotLoggedInException>(() =>
				new HttpClientCallerService().CallHttp(() => proxy.GetMenuAsync(DateTime.Today, 1, CancellationToken.None)));
		}
	}
}
