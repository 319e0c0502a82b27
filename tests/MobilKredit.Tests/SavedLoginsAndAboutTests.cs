using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The saved logins (J29) and the about page (J30), opened from the menu as a new user does.
	/// </summary>
	public class SavedLoginsAndAboutTests : AppTests
	{
		/// <summary>Opens a page of the menu (the first toolbar item) on the provider list or LoginPage.</summary>
		private string OpenFromMenu(string entry)
		{
			Phone.WaitFor("Demo canteens");
			Phone.Do("tap 1");
			return Tap(entry);
		}

		[Fact]
		public void ALoginSavedForAProviderLogsInOnLoginPageAndCanBeDeleted()
		{
			ChooseProvider();
			// The saved-logins entry of the menu shows the neutral text of its resource.
			OpenFromMenu("Variable symbol:");
			Tap("Catering");
			Tap("Demo canteens");
			Type("(User)", "novak");
			Assert.Contains("== alert: Information ==", Tap("Remember login"));
			Answer("Cancel");

			Type("(Password)", "heslo");
			var saved = Tap("Remember login");
			Assert.Contains("novak | Demo canteens", saved);
			Assert.Contains("entry: (User)", saved);

			Type("(User)", "NOVAK");
			Type("(Password)", "other");
			Assert.Contains("User is saved", Tap("Remember login"));
			Answer("Cancel");

			Phone.Do("back");
			Tap("Select user");
			Tap("novak");
			Assert.Contains("Jan Novák", Tap("Main canteen"));

			Restart();
			OpenFromMenu("Variable symbol:");
			Assert.Contains("== alert: User: novak ==", Tap("novak | Demo canteens"));
			Assert.DoesNotContain("novak | Demo canteens", Answer("Ok"));
			var login = Phone.Do("back");
			Assert.Contains("== Login ==", login);
			Assert.DoesNotContain("Select user", login);
		}

		[Fact]
		public void AboutShowsTheVersionOpensTheWebAndSendsMail()
		{
			var about = OpenFromMenu("About");
			Assert.Contains("Version\n1.0.0", about);

			Assert.Contains("opened: http://", Tap("Author"));
			Assert.Contains("opened: mailto:", Tap("Report bug"));
		}
	}
}
