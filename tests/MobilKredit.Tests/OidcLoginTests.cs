using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// Logging in through the provider's sign-in service (J6): the device's browser follows it to the
	/// app's callback address.
	/// </summary>
	public class OidcLoginTests : AppTests
	{
		[Fact]
		public void ACancelledSignInStaysOnLoginPageAndASignedInUserReachesTheMainPage()
		{
			ChooseProvider("North school canteen");

			// No one signs in: the sign-in page leads nowhere and the user closes the browser.
			Store.Tenants["north"].OidcUser = null;
			var screen = Tap("Campus");
			Assert.Contains("== Login ==", screen);
			Assert.DoesNotContain("toast:", screen);

			Store.Tenants["north"].OidcUser = "kral";
			screen = Tap("Campus");
			Assert.Contains("tab: Menu *", screen);
			Assert.Contains("Tomáš Král", screen);
		}
	}
}
