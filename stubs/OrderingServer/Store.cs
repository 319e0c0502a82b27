// Stands in for the servers' database: the seed (dates relative to today) and the in-memory state it becomes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace OrderingServer
{
	public class Store
	{
		public string ConfigVersion;
		public List<Installation> Installations = new();
		public Dictionary<string, Tenant> Tenants = new();

		public static readonly JsonSerializerOptions Json = new()
		{
			IncludeFields = true,
			PropertyNameCaseInsensitive = true,
			ReadCommentHandling = JsonCommentHandling.Skip,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			Converters = { new DateConverter() },
		};

		public static Store Load(string path)
		{
			var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Json);
			foreach (var tenant in store.Tenants.Values)
				tenant.Seed();
			foreach (var installation in store.Installations)
				installation.Data = store.Tenants[installation.Tenant];
			return store;
		}

		public Installation Find(string key) =>
			Installations.FirstOrDefault(i => string.Equals(i.Key, key?.Trim(), StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// Dates go on the wire without offset, as the client's own "s" format (invariant, whatever the server's culture).
	/// </summary>
	public class DateConverter : JsonConverter<DateTime>
	{
		public override DateTime Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => DateTime.Parse(reader.GetString(), CultureInfo.InvariantCulture);

		public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options) => writer.WriteStringValue(value.ToString("s", CultureInfo.InvariantCulture));
	}

	public class Installation
	{
		public string Key, Name, Tenant, HowToLoginInfo;
		public bool Public, SupportsOrdering = true;
		[JsonIgnore] public Tenant Data;
	}

	public class Canteen
	{
		public short IdCanteen;
		public string CanteenDescription;
	}

	public class Detail
	{
		public string Name, SupplierName, SupplierUrl;
		public bool IsRegional;
	}

	/// <summary>
	/// A meal of the menu template, served on every working day of the menu window.
	/// </summary>
	public class Meal
	{
		public short Canteen, Kind, Alt;
		public string KindName, AltName, Size, Note, Image;
		public decimal Price, Price2;
		public int Portions;
		public string[] Allergens = [];
		public int[] Pictograms = [];
		public Detail[] Details = [];
	}

	public class MenuItem
	{
		public int Id;
		public DateTime Date;
		public Meal Meal;
		public int Left;
	}

	public class Order
	{
		public int Id;
		public User User;
		public MenuItem Item;
		public decimal Price;
		public bool InExchange;
	}

	/// <summary>
	/// A ledger entry: Day (seed offset) becomes Date, the day the money counts.
	/// </summary>
	public class Entry
	{
		public int Id, Type, Day;
		public DateTime Date, Time;
		public decimal Amount;
		public string Text, Location, Canteen;
	}

	public class SeedOrder
	{
		public int Day;
		public short Canteen, Kind, Alt;
		public bool InExchange;
	}

	public class Sms
	{
		public int Id, Day;
		public string Sender, Text;
		public bool Read;
		public DateTime SentDate;
		public DateTime? ReadDate;
	}

	public class Receivable
	{
		public int Id, Day;
		public int? DueDays;
		public string User, Description;
		public decimal AmountTotal, AmountRemaining, VAT;
	}

	public class SlipLine
	{
		public string Text;
		public int Qty;
		public decimal Price;
	}

	public class Slip
	{
		public int Id, EntryId, Day;
		public long Number;
		public short Terminal;
		public string TerminalName;
		public bool ManualLogin;
		public SlipLine[] Lines = [];
		public DateTime SaleTime;
	}

	public class Question
	{
		public int Id;
		public string Text;
		public bool RenderAsRating;
		public string[] Answers = [];
	}

	public class Payment
	{
		public long Id;
		public User User;
		public decimal Amount;
		public string Language;
		public bool Paid;
	}

	public class User
	{
		public string Login, Password, Name;
		public string[] Cards = [];
		public bool Subsidy, Accommodation, Consent;
		public short? DefaultCanteen;
		/// <summary>A StateOrderingDate number that every day gets (a registration not yet confirmed).</summary>
		public int? Registration;
		public List<Entry> Ledger = new();
		public List<SeedOrder> Orders = new();
		public List<Sms> Sms = new();
		public List<Receivable> Receivables = new();
		public List<Slip> Slips = new();
		/// <summary>Personal data, in the wire names of the GDPR info.</summary>
		public JsonObject Gdpr = new();

		public bool ConsentOnline, ConsentFromStaff, Ended;
		public DateTime? ConsentTime;
		public string ConsentOwner;
		public Dictionary<int, int> Answers = new();
	}

	public class Tenant
	{
		public const int OrderDaysAhead = 14, CutoffDays = 1, MenuDaysBack = 35;

		public string Version;
		public JsonObject Settings;
		public JsonNode Oidc, Pictograms, GdprTexts;
		/// <summary>The user the provider's sign-in service (Oidc) has signed in.</summary>
		public string OidcUser;
		public int GdprExpirationMonths;
		public List<Canteen> Canteens = new();
		public List<Meal> Menu = new();
		public List<Question> Campaigns = new();
		public List<User> Users = new();

		public List<MenuItem> Items = new();
		public List<Order> Orders = new();
		public List<Payment> Payments = new();
		private int _lastId = 1000;

		public static DateTime Today => DateTime.Today;

		public int NextId() => ++_lastId;

		public string Currency => (string)Settings["CurrencySymbol"];

		public bool On(string setting) => (bool?)Settings[setting] ?? false;

		public bool MenuOn(string setting) => (bool?)Settings["MenuSettings"]?[setting] ?? false;

		public string CanteenName(short id) => Canteens.FirstOrDefault(c => c.IdCanteen == id)?.CanteenDescription;

		/// <summary>
		/// The day offset from today, moved off a weekend (forward for the future, back for the past).
		/// </summary>
		public static DateTime WorkDay(int offset)
		{
			var day = Today.AddDays(offset);
			while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
				day = day.AddDays(offset < 0 ? -1 : 1);
			return day;
		}

		public void Seed()
		{
			for (var day = Today.AddDays(-MenuDaysBack); day <= Today.AddDays(OrderDaysAhead); day = day.AddDays(1))
			{
				if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
					continue;
				for (var i = 0; i < Menu.Count; i++)
					Items.Add(new MenuItem { Id = (day - new DateTime(2000, 1, 1)).Days * 100 + i + 1, Date = day, Meal = Menu[i], Left = Menu[i].Portions });
			}

			foreach (var user in Users)
			{
				foreach (var entry in user.Ledger)
				{
					entry.Id = NextId();
					entry.Date = Today.AddDays(entry.Day);
					entry.Time = entry.Date.AddHours(10);
				}
				foreach (var seed in user.Orders)
				{
					var date = WorkDay(seed.Day);
					var item = Items.First(i => i.Date == date && i.Meal.Canteen == seed.Canteen && i.Meal.Kind == seed.Kind && i.Meal.Alt == seed.Alt);
					Place(user, item).InExchange = seed.InExchange;
				}
				foreach (var slip in user.Slips)
				{
					slip.Id = NextId();
					slip.SaleTime = Today.AddDays(slip.Day).AddHours(12.5);
					slip.EntryId = AddEntry(user, 7, slip.SaleTime.Date, -slip.Lines.Sum(l => l.Qty * l.Price), "Sale " + slip.Number, slip.TerminalName, null).Id;
				}
				foreach (var sms in user.Sms)
				{
					sms.SentDate = Today.AddDays(sms.Day).AddHours(9);
					sms.ReadDate = sms.Read ? sms.SentDate.AddHours(1) : null;
				}
				if (user.Consent)
				{
					user.ConsentFromStaff = true;
					user.ConsentTime = Today.AddMonths(-3);
					user.ConsentOwner = "office";
				}
			}
		}

		public Entry AddEntry(User user, int type, DateTime date, decimal amount, string text, string location, string canteen)
		{
			var entry = new Entry { Id = NextId(), Type = type, Date = date, Time = DateTime.Now, Amount = amount, Text = text, Location = location, Canteen = canteen };
			user.Ledger.Add(entry);
			return entry;
		}

		/// <summary>
		/// A regular order: a portion taken and the price charged on the meal's day.
		/// </summary>
		public Order Place(User user, MenuItem item)
		{
			var order = new Order { Id = NextId(), User = user, Item = item, Price = user.Subsidy ? item.Meal.Price : item.Meal.Price2 };
			item.Left--;
			Orders.Add(order);
			Charge(order, -order.Price, "Order");
			return order;
		}

		public void Charge(Order order, decimal amount, string what)
		{
			var meal = order.Item.Meal;
			var canteen = CanteenName(meal.Canteen);
			AddEntry(order.User, 14, order.Item.Date, amount, what + ": " + meal.KindName + " " + meal.AltName, canteen, canteen);
		}

		/// <summary>
		/// The billing service's word that the payment went through (only a test gives it): its
		/// amount is credited today, once.
		/// </summary>
		public void Confirm(long id)
		{
			var payment = Payments.Single(p => p.Id == id);
			if (!payment.Paid)
				AddEntry(payment.User, 8, Today, payment.Amount, "Online payment", null, null);
			payment.Paid = true;
		}

		// A meal order (type 14) is paid when it is placed; other entries count from their day.
		public decimal Credit(User user) => user.Ledger.Where(e => e.Date <= Today || e.Type == 14).Sum(e => e.Amount);

		public decimal Disponsible(User user) => user.Ledger.Sum(e => e.Amount);

		/// <summary>
		/// StateOrderingDate: NotAllow=0, Allow=1, NotAllowNotFoundMenu=2, NotConfirmedNotCeller=3, NotConfirmedButCeller=4.
		/// </summary>
		public int Stav(User user, DateTime day) =>
			user.Registration ?? (user.Ended && day > Today ? 0 : Items.Any(i => i.Date == day) ? 1 : 2);

		/// <summary>
		/// Another user's order of this item offered in the exchange.
		/// </summary>
		public Order Offer(User user, MenuItem item) => Orders.FirstOrDefault(o => o.Item == item && o.InExchange && o.User != user);

		public bool Regular(DateTime day) => day >= Today.AddDays(CutoffDays);

		/// <summary>
		/// Why the user cannot order the item now, or null when an order (regular or from the exchange) is possible.
		/// </summary>
		public string Refusal(User user, MenuItem item)
		{
			if (On("CanNotOrder"))
				return "Ordering disabled";
			if (item.Date < Today || Stav(user, item.Date) != 1)
				return "Ordering closed";
			if (Orders.Any(o => o.User == user && o.Item == item))
				return "Already ordered";
			if (Orders.Any(o => o.User == user && o.Item.Date == item.Date && o.Item.Meal.Kind == item.Meal.Kind))
				return "Meal kind already ordered for this day";
			if (Regular(item.Date) && item.Left > 0 || Offer(user, item) != null)
				return null;
			return Regular(item.Date) ? "Sold out" : "Ordering closed";
		}

		/// <summary>
		/// OrderCancellationMode: None=0, PlaceToExchange=1, TakeFromExchange=2, Cancel=3.
		/// </summary>
		public int Mode(Order order)
		{
			if (On("CanNotOrder") || order.Item.Date < Today)
				return 0;
			if (order.InExchange)
				return 2;
			return Regular(order.Item.Date) ? 3 : 1;
		}
	}
}
