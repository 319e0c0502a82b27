using System;
using System.Linq;
using System.Threading.Tasks;
using OrderingServer;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>The GDPR consent, opened from the settings (J22): granting, the detail and revoking.</summary>
	public class GdprTests : AppTests
	{
		/// <summary>
		/// Looks the user up in the server's state by provider key and login; Single throws when
		/// none or more than one matches.
		/// </summary>
		private User User(string provider, string login) => Store.Tenants[provider].Users.Single(u => u.Login == login);

		[Fact]
		public void ConsentGrantedAndRevokedWithTheEndOfMealServiceReachesTheServer()
		{
			ChooseProvider();
			LogIn();
			var novak = User("demo", "novak");
			Tap("toolbar: Settings");
			var screen = Tap("GDPR");
			Assert.Contains("Jan Novák", screen);
			Assert.Contains("19-123456789/0800", screen);
			Assert.DoesNotContain("Granted consent", screen);

			screen = Tap("Consent to the processing of personal data");
			Assert.Contains("Purpose of processing: ordering and paying for meals", screen);
			Assert.DoesNotContain("Revoke approval", screen);
			// The first Accept is answered with Cancel, which must leave Consent false; only the
			// second, answered Ok, grants it.
			Tap("] Accept");
			Answer("Cancel");
			Assert.False(novak.Consent);
			Tap("] Accept");
			Assert.Contains("you have provided consent", Answer("Ok"));
			Assert.True(novak.Consent);
			Assert.Contains("] GDPR", Answer("Cancel"));

			Assert.Contains("Granted consent to the processing of personal data", Tap("GDPR"));
			screen = Tap("Details of the processing of personal data");
			Assert.Contains("Electonic approval (novak)", screen);
			Assert.DoesNotContain("] Accept", screen);
			Tap("Revoke approval");
			// Revoking means switching consent off before Accept; the server then records the
			// withdrawal and the end of the meal service.
			Phone.Do("flip " + Phone.Find("switch: off"));
			Assert.Contains("You have withdrawn your consent", Tap("] Accept"));
			Assert.False(novak.Consent);
			Assert.True(novak.Ended);
			Assert.Contains("] GDPR", Answer("Cancel"));
			Assert.Contains("Consent to the processing of personal data", Tap("GDPR"));
		}

		[Fact]
		public async Task AfterAFailedLoadTheConsentStillOpens()
		{
			ChooseProvider();
			LogIn();
			Tap("toolbar: Settings");
			// The server stops only once the settings page is shown, so the GDPR page's own load
			// is what fails.
			await StopServerAsync();

			Tap("GDPR");
			Phone.WaitFor("] Consent to the processing of personal data", TimeSpan.FromMinutes(1));
			Assert.Contains("] Accept", Tap("Consent to the processing of personal data"));
		}

		[Fact]
		public void RevokingIsNotOfferedWhereTheProviderDisablesIt()
		{
			var kral = User("north", "kral");
			(kral.Consent, kral.ConsentTime, kral.ConsentOwner) = (true, DateTime.Today, "office");
			ChooseProvider("North school canteen");
			LogIn("kral", "heslo");
			Tap("toolbar: Settings");
			Tap("GDPR");

			var screen = Tap("Details of the processing of personal data");
			Assert.Contains("Electonic approval (office)", screen);
			Assert.DoesNotContain("Revoke approval", screen);
		}
	}
}
