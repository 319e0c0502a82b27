using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using OrderingServer;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The Orders tab and an order's page: the list between two dates and the detail (J11), cancel and
	/// the exchange (J12), changing the meal (J13), the calendar (J14).
	/// </summary>
	public class OrdersTests : AppTests
	{
		private static readonly CultureInfo Phones = CultureInfo.GetCultureInfo("en-US");

		private Tenant Demo => Store.Tenants["demo"];

		/// <summary>novak's orders to come: the seed's Beef goulash first, then Chicken schnitzel.</summary>
		private Order[] Orders => Demo.Orders.Where(o => o.User.Login == "novak" && o.Item.Date >= DateTime.Today).OrderBy(o => o.Item.Date).ToArray();

		private static string Day(DateTime day) => $"# {day.ToString("dddd", Phones)}, {day.ToString("d", Phones)}";

		/// <summary>Logs novak in on the demo provider and opens the Orders tab.</summary>
		private string OpenOrders()
		{
			ChooseProvider();
			LogIn();
			return OpenTab("Meal order");
		}

		[Fact]
		public void TheOrdersAreGroupedByDayBetweenTheTwoDatesAndOneOpensItsDetail()
		{
			var (first, second) = (Orders[0].Item.Date, Orders[1].Item.Date);
			var screen = OpenOrders();
			Assert.Matches(Regex.Escape(Day(first)) + @"\n\[\d+\] 1 \| Beef goulash with dumplings \| Main canteen \| / \| Lunch", screen);
			Assert.Matches(Regex.Escape(Day(second)) + @"\n\[\d+\] 2 \| Chicken schnitzel with potatoes \| Campus canteen", screen);
			Assert.Contains("Jan Novák | 1,240.00 | Kč", screen);

			var end = DateTime.Today.AddMonths(1).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
			screen = Phone.Do($"date {Phone.Find(end)} {first:yyyy-MM-dd}");
			Assert.Contains(Day(first), screen);
			Assert.DoesNotContain(Day(second), screen);

			screen = Tap("Beef goulash");
			Assert.Contains("== Order information ==", screen);
			Assert.Contains("Meal | Beef goulash with dumplings | CHANGE MEAL", screen);
			Assert.Contains("Canteen | Main canteen | CHANGE CANTEEN", screen);
			Assert.Contains("Price | 45.00 Kč", screen);
			Assert.Contains("] Cancel order", screen);
		}

		[Fact]
		public void ACancelledOrderLeavesTheListAndItsPriceComesBack()
		{
			var order = Orders[0];
			OpenOrders();
			Tap("Beef goulash");

			var screen = Tap("] Cancel order");
			Assert.Contains("== alert: Successfully completed ==\nOrder canceled", screen);
			screen = Answer("Cancel");
			Assert.DoesNotContain("Beef goulash", screen);
			Assert.Contains("Jan Novák | 1,285.00 | Kč", screen);
			Assert.DoesNotContain(order, Demo.Orders);
		}

		[Fact]
		public void TodaysOrderIsPutOnTheExchange()
		{
			// Past the cut-off, today's order can only be offered to others.
			var order = Demo.Place(Demo.Users.Single(u => u.Login == "novak"), new MenuItem { Date = DateTime.Today, Meal = Demo.Menu.Single(m => m.AltName == "Vegetable risotto") });
			OpenOrders();

			var screen = Tap("Vegetable risotto");
			Assert.DoesNotContain("CHANGE MEAL", screen);
			screen = Tap("] Add To Auction");
			Assert.Contains("Sent to exchange", screen);
			screen = Answer("Cancel");
			Assert.Contains("2 | In auction | Vegetable risotto", screen);
			Assert.True(order.InExchange);
		}

		[Fact]
		public void AnOrderWhoseDayIsOverIsNotCancelledAndTheServersWordIsShown()
		{
			var order = Orders[0];
			OpenOrders();
			Tap("Beef goulash");
			// Meanwhile the day has gone by at the server.
			order.Item = new MenuItem { Date = DateTime.Today.AddDays(-1), Meal = order.Item.Meal };

			var screen = Tap("] Cancel order");
			Assert.Contains("toast: Cancellation of orders after the food has been prepared is no longer possible", screen);
			Assert.Contains("== Order information ==", screen);
			Assert.Contains(order, Demo.Orders);
		}

		[Fact]
		public void ChangingTheMealOffersTheDaysOtherMealsOfItsKindAndChangesTheOrder()
		{
			var order = Orders[0];
			OpenOrders();
			Tap("Beef goulash");

			var screen = Tap("] CHANGE MEAL");
			Assert.Contains("== popup ==\nChange meal\n[1] Vegetable risotto", screen);
			// Closed without a choice (the phone's Back), the order stays as it is.
			screen = Phone.Do("back");
			Assert.Contains("Meal | Beef goulash with dumplings", screen);

			Tap("] CHANGE MEAL");
			screen = Tap("Vegetable risotto");
			Assert.Contains("Meal | Vegetable risotto | CHANGE MEAL", screen);
			Assert.Contains("Price | 42.00 Kč", screen);
			Assert.Equal("Vegetable risotto", order.Item.Meal.AltName);
			// Again: the order's meal kind only, not the day's Dinner that has the same number.
			screen = Tap("] CHANGE MEAL");
			Assert.Contains("Change meal\n[1] Beef goulash with dumplings", screen);
			Assert.DoesNotContain("Pancakes with jam", screen);
			Phone.Do("back");
			screen = Phone.Do("back");
			Assert.Contains("2 | Vegetable risotto | Main canteen", screen);
			Assert.Contains("Jan Novák | 1,243.00 | Kč", screen);
		}

		[Fact]
		public void AnOrderGoesIntoThePhonesCalendarWithItsPermission()
		{
			var asked = new List<string>();
			Xamarin.Essentials.Permissions.Requested += asked.Add;
			try
			{
				OpenOrders();
				Tap("Beef goulash");

				var screen = Tap("] ADD TO CALENDAR");
				Assert.Contains("opened: content://com.android.calendar/events title=Beef goulash with dumplings eventLocation=Main canteen", screen);
				Assert.DoesNotContain("== alert", screen);
				Assert.Equal(["CalendarWrite"], asked);
			}
			finally
			{
				Xamarin.Essentials.Permissions.Requested -= asked.Add;
			}
		}
	}
}
