using System;
using System.Linq;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>Topping up the account from the user's information (J21).</summary>
	public class PaymentTests : AppTests
	{
		/// <summary>Logs novak in on the demo provider and opens the payment page from the user's information.</summary>
		private string OpenPaymentPage()
		{
			ChooseProvider();
			LogIn();
			Assert.Contains("Balance | 1,240.00 Kč | CHARGE AN ACCOUNT", Tap("Jan Novák"));
			return Tap("] CHARGE AN ACCOUNT");
		}

		[Fact]
		public void APaymentIsShownUnpaidAndCreditsTheBalanceOnlyOnceConfirmed()
		{
			Assert.Contains("[1] entry: 1", OpenPaymentPage());
			// A typed amount is kept within 1..10 000; the buttons add to it.
			Assert.Contains("[1] entry: 10000", Type("entry:", "20000"));
			Type("entry:", "40");
			Tap("] +100");
			Assert.Contains("[1] entry: 150", Tap("] +10"));

			var screen = Tap("] Charge an account");
			var payment = Store.Tenants["demo"].Payments.Single();
			Assert.Equal(150m, payment.Amount);
			Assert.Contains($"== popup ==\n[1] (black)\nPayment {payment.Id}\n150.00 Kč\nUnpaid", screen);

			// Tapping beside the page closes it.
			Assert.Contains("== Charge an account ==", Phone.Do("tap 1"));
			Assert.Contains("Balance | 1,240.00 Kč", Phone.Do("back"));

			Store.Tenants["demo"].Confirm(payment.Id);
			Tap("] CHARGE AN ACCOUNT");
			Assert.Contains("Balance | 1,390.00 Kč", Phone.Do("back"));
		}

		[Fact]
		public void AnAmountTheServerRefusesShowsItsMessage()
		{
			// In a culture with a decimal comma, the amount still goes with a dot.
			Environment.SetEnvironmentVariable("DEVICE_LOCALE", "cs-CZ");
			try
			{
				Restart();
				ChooseProvider();
				LogIn();
				Tap("Jan Novák");
				Tap("] CHARGE AN ACCOUNT");
				Type("entry:", "10,555");

				var screen = Tap("] Charge an account");
				Assert.Contains("Invalid amount '10.555'", screen);
				Assert.Empty(Store.Tenants["demo"].Payments);
			}
			finally
			{
				Environment.SetEnvironmentVariable("DEVICE_LOCALE", null);
			}
		}
	}
}
