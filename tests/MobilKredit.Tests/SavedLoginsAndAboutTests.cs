using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The saved logins (J29) and the about page (J30), opened from the menu as a new user does.
	/// </summary>
	public class SavedLoginsAndAboutTests : AppTests
	{
		/// <summary>Opens a page of the menu on the provider list.</summary>
		private string OpenFromMenu(string entry)
		{
			Phone.WaitFor("Demo canteens");
			Phone.Do("tap 1");
			return Tap(entry);
		}

		[Fact]
		public void ALoginSavedForAProviderIsOfferedOnLoginAndCanBeDeleted()
		{
			// The saved-logins entry of the menu shows the neutral text of its resource.
			OpenFromMenu("Variable symbol:");
			Tap("Catering");
			Tap("Demo canteens");
			Phone.Do("type 2 novak");
			Assert.Contains("== alert: Information ==", Tap("Remember login"));
			Answer("Cancel");

			Phone.Do("type 3 heslo");
			var saved = Tap("Remember login");
			Assert.Contains("novak | Demo canteens", saved);
			Assert.Contains("entry: (User)", saved);

			Phone.Do("type 2 NOVAK");
			Phone.Do("type 3 other");
			Assert.Contains("User is saved", Tap("Remember login"));
			Answer("Cancel");

			Assert.Contains("== alert: User: novak ==", Tap("novak | Demo canteens"));
			var deleted = Answer("Ok");
			Assert.DoesNotContain("novak | Demo canteens", deleted);
			Assert.DoesNotContain("novak | Demo canteens", OpenFromMenuAfterRestart());
		}

		private string OpenFromMenuAfterRestart()
		{
			Restart();
			return OpenFromMenu("Variable symbol:");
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
