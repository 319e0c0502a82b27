/*
 * Drives the settings page opened from a tab's toolbar and checks what it keeps across a restart:
 * display switches, theme, language, logout and changing the provider. Lines are found by label:
 * Under takes the line after a label, Number cuts the tap number out of its brackets, and Flip
 * toggles a switch through that number.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MobilKredit.Symenex.Services;
using Prism;
using Prism.Ioc;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The settings page, opened from a tab: the display switches (J24), the theme (J25), the
	/// language (J26), logging out (J27) and changing the provider (J28).
	/// </summary>
	public class SettingsTests : AppTests
	{
		/// <summary>The numbered line shown under the label.</summary>
		private string Under(string label)
		{
			var lines = Phone.Screen.Split('\n').ToList();
			// Takes the first line equal to the label; if none matches, IndexOf gives -1, so the
			// screen's first line is returned.
			return lines[lines.IndexOf(label) + 1].TrimStart();
		}

		/// <summary>
		/// Assumes the line starts with a bracket; for example "[12] switch: on" gives "12".
		/// </summary>
		private static string Number(string line) => line.Substring(1, line.IndexOf(']') - 1);

		private string Flip(string label) => Phone.Do("flip " + Number(Under(label)));

		/// <summary>The theme's colours, under the last switch.</summary>
		private string ThemeStrip() => Under(Under("Show ordered meals"));

		private static string[] ThemeRows(string screen) => screen.Split('\n').Where(l => l.Contains(" → ")).ToArray();

		[Fact]
		public void TheDisplaySwitchesAreKeptAndTheMessagesOneOpensTheMessagesAtLogin()
		{
			ChooseProvider();
			LogIn();
			Tap("toolbar: Settings");
			Assert.EndsWith("switch: off", Under("Show messages after startup"));
			Flip("Show messages after startup");
			Flip("Show meal pictures");

			// After the restart, the message switch flipped above makes the login open the user's
			// information, which shows that the switch was stored.
			Restart();
			var screen = LogIn();
			Assert.Contains("== User information ==", screen);
			Assert.Contains("Your credit is runni", screen);

			Phone.Do("back");
			Tap("toolbar: Settings");
			Assert.EndsWith("switch: on", Under("Show messages after startup"));
			Assert.EndsWith("switch: on", Under("Show meal pictures"));
			Assert.EndsWith("switch: on", Under("Show ordered meals"));
		}

		[Fact]
		public void AChosenThemeRestartsTheAppInIt()
		{
			ChooseProvider();
			LogIn();
			Tap("toolbar: Settings");
			var strip = ThemeStrip();
			var themes = Phone.Do("tap " + Number(strip));
			var rows = ThemeRows(themes);
			Assert.Equal(3, rows.Length);
			Assert.EndsWith("(green)", rows[0]);

			// Choosing the third theme restarts to the login page; afterwards the strip differs
			// and the (green) mark sits on the third row.
			Assert.Contains("== Login ==", Phone.Do("tap " + Number(rows[2])));
			LogIn();
			Tap("toolbar: Settings");
			Assert.NotEqual(strip, ThemeStrip());
			Assert.EndsWith("(green)", ThemeRows(Phone.Do("tap " + Number(ThemeStrip())))[2]);
		}

		[Fact]
		public void AStoredThemeNotOfferedMarksNoTheme()
		{
			// The light theme, which the list does not offer.
			StartWith("demo", _ => Xamarin.Essentials.SecureStorage.SetAsync("SelectedTheme", "0").Wait());
			LogIn();
			Tap("toolbar: Settings");

			// The list still has all three rows, but a stored theme outside it leaves every row
			// unmarked.
			var rows = ThemeRows(Phone.Do("tap " + Number(ThemeStrip())));
			Assert.Equal(3, rows.Length);
			Assert.DoesNotContain(rows, r => r.EndsWith("(green)"));
		}

		[Fact]
		public void AChosenLanguageRestartsTheAppInThatCulture()
		{
			ChooseProvider();
			Assert.Contains(DateTime.Today.ToString("d", CultureInfo.GetCultureInfo("en-US")), LogIn());
			Tap("toolbar: Settings");
			Assert.Contains("Select the desired language", Tap("English"));

			Assert.Contains("== Login ==", Tap("] de"));
			// Today's date is checked in each culture's short form, so this second login must show
			// German formatting.
			Assert.Contains(DateTime.Today.ToString("d", CultureInfo.GetCultureInfo("de")), LogIn());
			Assert.Contains("] Deutsch", Tap("toolbar: Settings"));
		}

		[Fact]
		public async Task LoggingOutEndsTheSessionAndLeavesOnlyTheLoginPage()
		{
			ChooseProvider();
			LogIn();
			Tap("toolbar: Settings");

			var screen = Tap("Log out");
			Assert.Contains("== Login ==", screen);
			Assert.Contains("entry: (User)", screen);
			// The app forgets its session only once the server has ended it.
			var proxy = ((PrismApplicationBase)Xamarin.Forms.Application.Current).Container.Resolve<IOrderingProxy>();
			// After logout, the app's proxy refuses calls with InvalidOperationException, so no
			// session remains on the app side either.
			await Assert.ThrowsAsync<InvalidOperationException>(() => proxy.GetUserInfoAsync(CancellationToken.None));
			// Back from this login page closes the app, because no earlier page is left on the
			// stack.
			Assert.Contains("(the app is closed)", Phone.Do("back"));
		}

		[Fact]
		public void ChangingTheProviderLogsOutAndOpensTheProviderList()
		{
			ChooseProvider();
			LogIn();
			Tap("toolbar: Settings");

			var screen = Tap("Change provider");
			Assert.Contains("Other operator", screen);
			Tap("North school canteen");
			Answer("Complete");
			screen = Tap("Next");
			Assert.Contains("== Login ==", screen);
			Assert.Contains("North school canteen", screen);
		}
	}
}
