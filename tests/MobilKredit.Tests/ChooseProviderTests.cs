using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// Choosing a provider (J1, J2) and reading how to log in (J3), as a new user does them.
	/// </summary>
	public class ChooseProviderTests : AppTests
	{
		[Fact]
		public void AProviderPickedFromTheListIsStoredAndTheNextStartOpensLogin()
		{
			Phone.WaitFor("Demo canteens");
			var confirm = Tap("Demo canteens");
			Assert.Contains("== alert: The configuration was saved ==", confirm);

			Assert.Contains("== Information ==", Answer("Complete"));

			var screen = Restart();
			Assert.Contains("== Login ==", screen);
			Assert.Contains("Demo canteens", screen);
		}

		[Fact]
		public void AProviderKeyTypedOnOtherProviderIsLookedUpAndStored()
		{
			Phone.WaitFor("Other operator");
			Tap("Other operator");
			Phone.Do("type 1 nosuch");

			var unknown = Tap("Next");
			Assert.Contains("== Other operator ==", unknown);
			Assert.Contains("toast: The app was not found in the calendar.", unknown);

			Phone.Do("type 1 private");
			Assert.Contains("Company canteen", Tap("Next"));
			Assert.Contains("Ask the canteen office for your login.", Answer("Complete"));

			Assert.Contains("Company canteen", Restart());
		}

		[Fact]
		public void HowToLoginShowsTheInstructionsAndNextOpensLoginWithTheProvider()
		{
			Phone.WaitFor("North school canteen");
			Tap("North school canteen");
			var instructions = Answer("Complete");
			Assert.Contains("Log in with the user name and password you got at the office.", instructions);

			// The menu's choice comes back to the page: "Change provider" opens the list again.
			Phone.Do("tap 1");
			Assert.Contains("Demo canteens", Tap("Change provider"));
			Phone.Do("back");

			var login = Tap("Next");
			Assert.Contains("== Login ==", login);
			Assert.Contains("North school canteen", login);
		}
	}
}
