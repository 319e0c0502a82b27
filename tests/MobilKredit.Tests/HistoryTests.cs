using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using MobilKredit.Symenex.Services;
using Prism;
using Prism.Ioc;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// The History tab (J17): the account history between its two dates, and an entry's detail.
	/// </summary>
	public class HistoryTests : AppTests
	{
		private static readonly CultureInfo EnUs = CultureInfo.GetCultureInfo("en-US");

		/// <summary>Sets the date picker that shows the date.</summary>
		private string SetDate(DateTime shown, DateTime date) =>
			Phone.Do($"date {Phone.Find(shown.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture))} {date:yyyy-MM-dd}");

		[Fact]
		public async Task AnOrderShowsUpInTheHistoryWhenTheRangeReachesItsDayAndOpensItsDetail()
		{
			ChooseProvider();
			LogIn("svobodova", "heslo2");
			// The order is placed as the menu tab places it, through the app's own proxy and session.
			var proxy = ((PrismApplicationBase)Xamarin.Forms.Application.Current).Container.Resolve<IOrderingProxy>();
			var day = DateTime.Today.AddDays(2);
			while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
				day = day.AddDays(1);
			var meal = (await proxy.GetMenuAsync(day, 1, default)).First(m => m.UnorderableMessage == null);
			await proxy.InsertOrderAsync(meal.IdMenuItem, default);

			var screen = OpenTab("History");
			Assert.Contains("Start balance", screen);
			Assert.DoesNotContain(meal.MealAltDescription, screen);

			screen = SetDate(DateTime.Today, day);
			Assert.Contains($"# {day.ToString("dddd", EnUs)}, {day.ToString("d", EnUs)}", screen);
			Assert.Contains(meal.MealAltDescription, screen);

			screen = Tap(meal.MealAltDescription);
			Assert.Contains("== Stroke history ==", screen);
			Assert.Contains("Place execution | Main canteen", screen);
			Assert.Contains(meal.MealAltDescription, screen);

			Phone.Do("back");
			screen = Tap("End balance");
			Assert.Contains("Delivery date | " + day.ToString("d", EnUs) + "\n", screen);
			Assert.Contains("Total | ", screen);
		}

		[Fact]
		public void ARangeWithoutEntriesShowsNoItems()
		{
			ChooseProvider();
			LogIn("svobodova", "heslo2");
			OpenTab("History");

			SetDate(DateTime.Today, DateTime.Today.AddDays(30));
			var screen = SetDate(DateTime.Today.AddMonths(-1), DateTime.Today.AddDays(29));

			Assert.Contains("Sorry, we could found any item to the list.", screen);
			Assert.DoesNotContain("End balance", screen);

			// The toolbar's Refresh loads once: no second load inside it that the first one cancels.
			screen = Tap("toolbar: Refresh");
			Assert.Contains("Sorry, we could found any item to the list.", screen);
			Assert.DoesNotContain("The operation was cancelled.", screen);
		}
	}
}
