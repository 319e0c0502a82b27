using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The menu tab: the day's menu per canteen and moving between days (J8), a meal's detail and
	/// photo (J9), ordering it (J10).
	/// </summary>
	public class MenuTests : AppTests
	{
		private static readonly CultureInfo Phones = CultureInfo.GetCultureInfo("en-US");

		/// <summary>The next Monday after today: it and the day after have a menu, in the ordering window.</summary>
		private static readonly DateTime Monday = Enumerable.Range(1, 7).Select(d => DateTime.Today.AddDays(d)).First(d => d.DayOfWeek == DayOfWeek.Monday);

		/// <summary>Tapping the date opens the date picker's dialog.</summary>
		private string GoTo(DateTime from, DateTime day)
		{
			Tap(from.ToString("d", Phones));
			Type("entry:", day.ToString("yyyy-MM-dd"));
			return Answer("OK");
		}

		[Fact]
		public void TheDaysMenuIsGroupedByMealKindAndTheNextDayShowsTheChosenKind()
		{
			ChooseProvider();
			Assert.Contains("Main canteen", LogIn());

			var screen = GoTo(DateTime.Today, Monday);
			Assert.Contains(Monday.ToString("d", Phones), screen);
			Assert.Contains("# Lunch", screen);
			Assert.Contains("# Dinner", screen);
			Assert.Contains("Vegetable risotto / 350 g", screen);
			// Both prices, as they differ (VisiblePrices Both), and the pictogram.
			Assert.Contains("| (image) | 42.00 Kč / 88.00 Kč", screen);
			Assert.Contains("Jan Novák | 1,240.00 Kč", screen);
			Assert.Contains("toolbar: Kind of meal", screen);
			Assert.Contains("toolbar: Settings", screen);

			screen = Tap("] >");
			Assert.Contains("All kind of meal", screen);
			screen = Tap("] Lunch");
			Assert.Contains(Monday.AddDays(1).ToString("d", Phones), screen);
			Assert.Contains("Beef goulash with dumplings", screen);
			Assert.DoesNotContain("# Dinner", screen);
		}

		[Fact]
		public void ADayWithoutAMenuShowsItsMessageAndTheDaysBeforeTodayAreNotShown()
		{
			ChooseProvider();
			LogIn();
			var saturday = Enumerable.Range(0, 7).Select(d => DateTime.Today.AddDays(d)).First(d => d.DayOfWeek == DayOfWeek.Saturday);

			var screen = GoTo(DateTime.Today, saturday);
			Assert.Contains("Menu not found", screen);
			Assert.DoesNotContain("# Lunch", screen);

			screen = GoTo(saturday, DateTime.Today.AddDays(30));
			Assert.DoesNotContain("# Lunch", screen);

			screen = GoTo(DateTime.Today.AddDays(30), DateTime.Today);
			screen = Tap("] <");
			if (screen.Contains("All kind of meal"))
				screen = Tap("Close");
			Assert.Contains(DateTime.Today.ToString("d", Phones), screen);
		}

		[Fact]
		public void TheCanteenChosenOnceIsTheCanteenOfTheNextLogin()
		{
			ChooseProvider();
			Assert.Contains("Campus canteen", LogIn(canteen: "Campus canteen"));

			Restart();
			Type("(User)", "novak");
			Type("(Password)", "heslo");
			var screen = Tap("] Login");
			Assert.DoesNotContain("== popup ==", screen);
			Assert.Contains("Campus canteen", screen);
		}

		[Fact]
		public void AMealShowsItsDetailWithTheSuppliersLinksAndItsPhoto()
		{
			ChooseProvider();
			LogIn();
			GoTo(DateTime.Today, Monday);

			var screen = Tap("Beef goulash with dumplings");
			Assert.Contains("== Create order ==", screen);
			Assert.Contains(Monday.ToString("d", Phones), screen);
			Assert.Contains("Canteen | Main canteen", screen);
			Assert.Contains("Allergens | 1, 7", screen);

			screen = Tap("] Menu loading");
			Assert.Contains("== Detail ==", screen);
			Assert.Contains("Flour | Mill Brno", screen);
			Assert.Contains("opened: https://farm.example/", Tap("Farm Dolní Lhota"));

			Phone.Do("back");
			screen = Tap("] Loading photo");
			Assert.Contains("== Picture ==", screen);
			Assert.Contains("(image)", screen);
		}

		[Fact]
		public void AnOrderedMealShowsItsOrderLowersTheBalanceAndCannotBeOrderedAgain()
		{
			ChooseProvider();
			LogIn();
			GoTo(DateTime.Today, Monday);
			var before = BalanceAfterOperation();

			Tap("Pancakes with jam");
			var screen = Tap("] Order menu");
			Assert.Contains("== Order information ==", screen);
			Assert.Contains("Meal | Pancakes with jam", screen);
			Assert.Contains("Price | 38.00 Kč", screen);

			// Cancelled on the order's page, the menu shows the balance back and the meal orderable at once.
			Tap("] Cancel order");
			screen = Answer("Cancel");
			Assert.Contains("Jan Novák | 1,240.00 Kč", screen);
			Assert.Contains("Pancakes with jam / 3 pcs | (image)", screen);

			Tap("Pancakes with jam");
			Tap("] Order menu");
			// Back on the menu, which shows the order and the balance it lowered at once.
			screen = Phone.Do("back");
			Assert.Contains("Pancakes with jam / 3 pcs / Already ordered", screen);
			Assert.Contains("Jan Novák | 1,202.00 Kč", screen);
			Assert.Equal(before - 38, BalanceAfterOperation());
		}

		/// <summary>The balance with the orders to come, on the user's page that the user bar opens.</summary>
		private decimal BalanceAfterOperation()
		{
			var line = Tap("Jan Novák").Split('\n').First(l => l.Contains("Balance after operation"));
			Phone.Do("back");
			return decimal.Parse(line.Split('|').Last().Replace("Kč", ""), NumberStyles.Number, Phones);
		}
	}
}
