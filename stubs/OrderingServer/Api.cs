// Stands in for the endpoints of the configuration server (/config.svc/) and the ordering server (/ordering.svc/{installation}/).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace OrderingServer
{
	/// <summary>
	/// A refusal the client maps: 400 with a FaultErrorCode, 404, or 500 with a message.
	/// </summary>
	public class Fault : Exception
	{
		public Fault(int status, int code, string message) : base(message)
		{
			Status = status;
			Code = code;
		}

		public int Status { get; }
		public int Code { get; }
	}

	public class Session
	{
		public Tenant Tenant;
		public User User;
		public string Authorization;
		public DateTime LastSeen;
	}

	public partial class Api
	{
		private const int SessionIdleMinutes = 30;
		private readonly Store _store;
		private readonly Dictionary<string, Session> _sessions = new();

		public Api(Store store) => _store = store;

		private static Fault Bad(int code, string message) => new(400, code, message);

		private static Fault NotFound(string message) => new(404, 0, message);

		private static Fault Failed(string message) => new(500, 0, message);

		private static IResult Json(object value, int status = 200) =>
			Results.Text(JsonSerializer.Serialize(value, Store.Json), "application/json", Encoding.UTF8, status);

		/// <summary>
		/// One request at a time over the whole state; faults become the bodies the client parses.
		/// </summary>
		public IResult Run(HttpContext c, Func<object> handler)
		{
			lock (this)
			{
				try
				{
					var result = handler();
					return result as IResult ?? Json(result);
				}
				catch (Fault f) when (f.Status == 400)
				{
					return Json(new { ErrorCode = f.Code, f.Message }, 400);
				}
				catch (Fault f) when (f.Status == 404)
				{
					return Results.NotFound(f.Message);
				}
				catch (Exception e)
				{
					return Json(new { e.Message, FaultDescription = e.GetType().Name }, 500);
				}
			}
		}

		/// <summary>
		/// Addresses handed out are built from the request: scheme from X-Forwarded-Proto, host from Host.
		/// </summary>
		private static string Base(HttpContext c) =>
			(c.Request.Headers["X-Forwarded-Proto"].FirstOrDefault() ?? c.Request.Scheme) + "://" + c.Request.Host;

		public object Config(HttpContext c, string path)
		{
			var query = c.Request.Query;
			switch (path)
			{
				case "installations" when query.ContainsKey("idInstallation"):
					var key = query["idInstallation"].ToString();
					var i = _store.Find(key) ?? throw Bad(5, $"Installation '{key}' not found");
					return new
					{
						i.Key, i.Name, ServerUrl = Base(c) + "/ordering.svc/" + i.Key, i.SupportsOrdering, RequireTrustedSSLCert = false,
						i.HowToLoginInfo, i.Data.Version,
					};
				case "installations":
					return _store.Installations.Where(p => p.Public).Select(p => new { p.Key, p.Name });
				case "system/info":
					return new { Version = _store.ConfigVersion };
				default:
					throw NotFound(path);
			}
		}

		public object Ordering(HttpContext c, string key, string path)
		{
			var t = (_store.Find(key) ?? throw NotFound(key)).Data;
			var parts = (path ?? "").TrimEnd('/').Split('/', 2);
			string Q(string name) => c.Request.Query[name].ToString();

			switch (parts[0])
			{
				case "test":
					return true;
				case "login":
					return Login(c, t, c.Request.Query.ContainsKey("cardNumber") ? Q("cardNumber") : null);
				case "system":
					var type = (int?)t.Settings["AuthorizationType"] ?? 0;
					return parts.ElementAtOrDefault(1) switch
					{
						"info" => new { t.Version },
						"settings" => t.Settings,
						"pictograms" => t.Pictograms,
						"oidcLoginSettings" => type == 7 || type == 8 ? t.Oidc : null,
						_ => throw NotFound(path),
					};
			}

			var s = Session(c, t, parts[0]);
			var u = s.User;
			return (c.Request.Method + " " + parts.ElementAtOrDefault(1)) switch
			{
				"POST logout" => _sessions.Remove(parts[0]),
				"GET account/info" => new
				{
					u.Name, CreditBalance = t.Credit(u), DisponsibleCreditBalance = t.Disponsible(u), DefaultIdCanteen = u.DefaultCanteen,
					VoucherCurrentMonthCount = Vouchers(t, u, 0), VoucherNextMonthCount = Vouchers(t, u, 1),
				},
				"GET account/balance" => new { CreditBalance = t.Credit(u), DisponsibleCreditBalance = t.Disponsible(u) },
				"GET account/history" => History(t, u, Day(Q("startDate")), Day(Q("endDate"))),
				"PUT account/charge" => Charge(c, t, u, Q("amount"), Q("language"), key),
				"GET dates" => Enumerable.Range(0, Tenant.OrderDaysAhead + 1)
					.Select(d => new { Date = Tenant.Today.AddDays(d), Stav = t.Stav(u, Tenant.Today.AddDays(d)) }),
				"GET canteens" => t.Canteens.Where(k => t.Items.Any(i => i.Date == Day(Q("date")) && i.Meal.Canteen == k.IdCanteen)),
				"GET canteens/alt" => AltCanteens(t, u, Id(Q("orderId"))),
				"GET menu" => t.Items.Where(i => i.Date == Day(Q("date")) && i.Meal.Canteen == Id(Q("idCanteen")))
					.OrderBy(i => i.Meal.Kind).ThenBy(i => i.Meal.Alt).Select(i => MenuItem(t, u, i)),
				"GET menu/detail" => Item(t, Q("idMenuItem")).Meal.Details,
				"GET menu/image" => Results.Bytes(Convert.FromBase64String(Item(t, Q("idMenuItem")).Meal.Image ?? throw NotFound("No image")), "image/png"),
				"GET orders" => Orders(t, u, Id(Q("idCanteen")), Q("startDate"), Q("endDate")),
				"PUT orders" => Insert(t, u, Item(t, Q("idMenuItem"), 3)),
				"DELETE orders" => Cancel(t, u, Id(Q("idOrder"))),
				"PUT orders/change" => Change(t, u, Id(Q("idOrder")), (short)Id(Q("idCanteen")), (short)Id(Q("alternative"))),
				"GET salesslips" => Slips(t, u, Day(Q("startDate")), Day(Q("endDate"))),
				"GET salesslips/preview" => Preview(t, u, Q("salesSlipNumber")),
				"GET campaigns" => t.Campaigns.Where(q => (int?)t.Settings["CampaignMode"] != 0 && !u.Answers.ContainsKey(q.Id)).Select(Question),
				"POST campaigns" => Answer(u, t.Campaigns.FirstOrDefault(q => q.Id == Id(Q("idQuestion"))), Id(Q("idAnswer"))),
				"GET gdprInfo" => Gdpr(t, u),
				"GET gdprPermission" => new
				{
					HasPermission = u.Consent, IsOnline = u.ConsentOnline, IsFromStaff = u.ConsentFromStaff, TimeStamp = u.ConsentTime,
					AdditionalInfo = t.GdprTexts, ExpirationMonths = t.GdprExpirationMonths, Owner = u.ConsentOwner,
				},
				"POST addGdprPermission" => AddConsent(t, u),
				"POST cancelGdprPermission" => CancelConsent(t, u, bool.TryParse(Q("endNutrition"), out var end) && end),
				"GET accommodation/checkUser" => u.Accommodation,
				"GET accommodation/receivables" => Receivables(u, Day(Q("startDate")), Day(Q("endDate"))),
				"GET getSmsMessages" => u.Sms.OrderByDescending(m => m.SentDate).Select(m => new { m.Id, m.Text, m.ReadDate, m.Sender, m.SentDate }),
				"GET setSmsMessageAsReaded" => MarkRead(u, Id(Q("messageId")), bool.TryParse(Q("readed"), out var read) && read),
				"GET isUnreaded" => u.Sms.Any(m => m.ReadDate == null),
				_ => throw NotFound(path),
			};
		}

		private static int Id(string value) => int.TryParse(value, out var id) ? id : 0;

		/// <summary>
		/// Dates come as the "s" format, with the culture's time separator (a dot in some) where the client formats by hand.
		/// </summary>
		private static DateTime Day(string value) =>
			DateTime.TryParseExact(value, ["s", "yyyy-MM-dd'T'HH.mm.ss", "yyyy-MM-dd"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
				? date.Date
				: throw Failed($"Unreadable date '{value}'");

		/// <summary>
		/// An amount in the client's culture: the last of ',' and '.' is the decimal point.
		/// </summary>
		private static decimal? Amount(string value)
		{
			var text = new string(value.Where(ch => !char.IsWhiteSpace(ch)).ToArray());
			text = text.LastIndexOf(',') > text.LastIndexOf('.') ? text.Replace(".", "").Replace(',', '.') : text.Replace(",", "");
			return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) ? amount : null;
		}

		private string Login(HttpContext c, Tenant t, string card)
		{
			var header = c.Request.Headers.Authorization.ToString();
			string user = null, password = null;
			if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
			{
				var text = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
				var colon = text.IndexOf(':');
				user = colon < 0 ? text : text.Substring(0, colon);
				password = colon < 0 ? "" : text.Substring(colon + 1);
			}
			var prefix = (string)t.Settings["PrefixLogin"];
			if (!string.IsNullOrEmpty(prefix) && user != null && user.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				user = user.Substring(prefix.Length);

			var type = (int?)t.Settings["AuthorizationType"] ?? 0;
			var found = card == null
				? t.Users.FirstOrDefault(u => string.Equals(u.Login, user, StringComparison.OrdinalIgnoreCase) && (u.Password == password || TokenUser(t, password) == u))
				: new[] { 0, 2, 3, 4, 6, 8 }.Contains(type) ? t.Users.FirstOrDefault(u => u.Cards.Contains(card.Trim())) : null;
			if (found == null)
				throw Bad(1, card == null ? "Wrong user name or password" : "Unknown card or card login not allowed");

			var name = Guid.NewGuid().ToString("N");
			_sessions[name] = new Session { Tenant = t, User = found, Authorization = header, LastSeen = DateTime.Now };
			return name;
		}

		/// <summary>
		/// The session must exist for this provider, be in use, and carry the credentials it was opened with.
		/// </summary>
		private Session Session(HttpContext c, Tenant t, string name)
		{
			if (!_sessions.TryGetValue(name, out var s) || s.Tenant != t || s.LastSeen < DateTime.Now.AddMinutes(-SessionIdleMinutes))
				throw Bad(0, "The session is not logged in or has expired");
			if (s.Authorization != c.Request.Headers.Authorization.ToString())
				throw Bad(0, "The session belongs to another user");
			s.LastSeen = DateTime.Now;
			return s;
		}

		private static int? Vouchers(Tenant t, User u, int monthsAhead)
		{
			if (!t.On("VoucherSystemEnabled"))
				return null;
			var month = Tenant.Today.AddDays(1 - Tenant.Today.Day).AddMonths(monthsAhead);
			return t.Orders.Count(o => o.User == u && o.Item.Date >= month && o.Item.Date < month.AddMonths(1));
		}

		/// <summary>
		/// The range's entries between a start and an end balance row; a range without entries has no rows.
		/// </summary>
		private static IEnumerable<object> History(Tenant t, User u, DateTime start, DateTime end)
		{
			if (!u.Ledger.Any(e => e.Date >= start && e.Date <= end))
				return [];
			var total = u.Ledger.Where(e => e.Date < start).Sum(e => e.Amount);
			object Row(int type, DateTime date, DateTime? time, string text, string location, string canteen, decimal amount) => new
			{
				ItemType = type, Date = date, ActionDateTime = time, ActionDescription = text, ActionLocation = location,
				CanteenDescription = canteen, CurrencySymbol = t.Currency, Deposit = Math.Max(amount, 0), AccountMovement = amount,
				Total = total.ToString("F2", CultureInfo.InvariantCulture),
			};
			var rows = new List<object> { Row(13, start, null, "Start balance", null, null, 0) };
			foreach (var e in u.Ledger.Where(e => e.Date >= start && e.Date <= end).OrderBy(e => e.Date).ThenBy(e => e.Id))
			{
				total += e.Amount;
				rows.Add(Row(e.Type, e.Date, e.Time, e.Text, e.Location, e.Canteen, e.Amount));
			}
			rows.Add(Row(16, end, null, "End balance", null, null, 0));
			return rows;
		}

		/// <summary>
		/// A top-up waits for the payment page; the balance moves only when the payment is confirmed.
		/// </summary>
		private static object Charge(HttpContext c, Tenant t, User u, string amountText, string language, string key)
		{
			var amount = Amount(amountText);
			if (!t.MenuOn("IsPaymentSupported"))
				throw Bad(6, "Payments are not supported");
			if (amount is not (>= 1 and <= 10000) || decimal.Round(amount.Value, 2) != amount)
				throw Bad(6, $"Invalid amount '{amountText}'");
			var payment = new Payment { Id = t.NextId(), User = u, Amount = amount.Value, Language = language };
			t.Payments.Add(payment);
			return new { payment.Id, payment.Amount, RedirectUrl = $"{Base(c)}/payments/{key}/{payment.Id}?lang={language}" };
		}

		/// <summary>
		/// The billing service's page of a payment: its amount and whether it is paid. It takes no
		/// payment; only a test confirms one (Tenant.Confirm).
		/// </summary>
		public object PaymentPage(string key, string id)
		{
			var t = (_store.Find(key) ?? throw NotFound(key)).Data;
			var p = t.Payments.FirstOrDefault(p => p.Id.ToString() == id) ?? throw NotFound("Unknown payment");
			return Results.Content($"<html><body><h1>Payment {p.Id}</h1><p>{p.Amount.ToString("F2", CultureInfo.InvariantCulture)} {t.Currency}</p>"
				+ $"<p>{(p.Paid ? "Paid" : "Unpaid")}</p></body></html>", "text/html", Encoding.UTF8);
		}

		private static MenuItem Item(Tenant t, string id, int code = 0) =>
			t.Items.FirstOrDefault(i => i.Id == Id(id)) ?? throw (code == 0 ? NotFound("Unknown menu item") : Bad(code, "Unknown menu item"));

		private static object MenuItem(Tenant t, User u, MenuItem i)
		{
			var m = i.Meal;
			return new
			{
				IdMenuItem = i.Id, MealKind = m.Kind, MealKindDescription = m.KindName, MealAlt = m.Alt, MealAltDescription = m.AltName,
				m.Price, m.Price2, CurrencySymbol = t.Currency,
				IsFromExchange = t.Offer(u, i) != null && (!t.Regular(i.Date) || i.Left <= 0),
				ExistPicture = m.Image != null, ExistDetail = m.Details.Length > 0, RemainingMessCount = i.Left,
				UnorderableMessage = t.Refusal(u, i), m.Allergens, PictogramIds = m.Pictograms, m.Note, MessSize = m.Size,
				IsOrdered = t.Orders.Any(o => o.User == u && o.Item == i),
			};
		}

		private static object OrderItem(Tenant t, Order o)
		{
			var m = o.Item.Meal;
			var mode = t.Mode(o);
			var change = mode == 3 && t.MenuOn("IsChangeCanteenAndAlternativeSupported");
			return new
			{
				IdOrder = o.Id, o.Item.Date, IdCanteen = (int)m.Canteen, CanteenDescription = t.CanteenName(m.Canteen),
				MealKind = m.Kind, MealKindDescription = m.KindName, MealAlt = m.Alt, MealAltDescription = m.AltName,
				o.Price, CurrencySymbol = t.Currency, HasSubsidy = o.User.Subsidy, IsInExchange = o.InExchange,
				CanChangeCanteen = change, CanChangeAlternative = change, CancellationMode = mode,
			};
		}

		private static Order Own(Tenant t, User u, int idOrder, Fault missing) =>
			t.Orders.FirstOrDefault(o => o.Id == idOrder && o.User == u) ?? throw missing;

		private static IEnumerable<object> Orders(Tenant t, User u, int idCanteen, string start, string end) =>
			t.Orders.Where(o => o.User == u && (idCanteen == 0 || o.Item.Meal.Canteen == idCanteen)
					&& (start == "" || o.Item.Date >= Day(start)) && (end == "" || o.Item.Date <= Day(end)))
				.OrderBy(o => o.Item.Date).ThenBy(o => o.Item.Meal.Kind).Select(o => OrderItem(t, o));

		/// <summary>
		/// A regular order while portions last and the cut-off allows, else a purchase from the exchange.
		/// </summary>
		private static object Insert(Tenant t, User u, MenuItem item)
		{
			var refusal = t.Refusal(u, item);
			if (refusal != null)
				throw Bad(3, refusal);
			var price = u.Subsidy ? item.Meal.Price : item.Meal.Price2;
			if (t.Disponsible(u) < price)
				throw Bad(3, "Insufficient credit");
			var offer = t.Offer(u, item);
			if (t.Regular(item.Date) && item.Left > 0 || offer == null)
				return OrderItem(t, t.Place(u, item));

			t.Orders.Remove(offer);
			t.Charge(offer, offer.Price, "Sold in the exchange");
			var order = new Order { Id = t.NextId(), User = u, Item = item, Price = price };
			t.Orders.Add(order);
			t.Charge(order, -price, "Bought in the exchange");
			return OrderItem(t, order);
		}

		/// <summary>
		/// Does what the order's cancellation mode names: cancel, place into or take back from the exchange.
		/// </summary>
		private static object Cancel(Tenant t, User u, int idOrder)
		{
			var order = Own(t, u, idOrder, Bad(4, "Unknown order"));
			switch (t.Mode(order))
			{
				case 3:
					t.Orders.Remove(order);
					order.Item.Left++;
					t.Charge(order, order.Price, "Cancelled");
					break;
				case 1:
					order.InExchange = true;
					break;
				case 2:
					order.InExchange = false;
					break;
				default:
					throw Bad(4, "Cancellation of orders after the food has been prepared is no longer possible");
			}
			return true;
		}

		/// <summary>
		/// Another alternative of the same meal kind, or the same one in another canteen. The order's own
		/// date counts; the date the client sends is in its culture's format and only repeats it.
		/// </summary>
		private static object Change(Tenant t, User u, int idOrder, short idCanteen, short alternative)
		{
			var order = Own(t, u, idOrder, Bad(3, "Unknown order"));
			if (t.Mode(order) != 3 || !t.MenuOn("IsChangeCanteenAndAlternativeSupported"))
				throw Bad(3, "The order can no longer be changed");
			var meal = order.Item.Meal;
			var target = t.Items.FirstOrDefault(i => i.Date == order.Item.Date && i.Meal.Canteen == idCanteen && i.Meal.Kind == meal.Kind && i.Meal.Alt == alternative)
				?? throw Bad(3, "The meal is not on the menu");
			if (target == order.Item)
				return OrderItem(t, order);
			var price = u.Subsidy ? target.Meal.Price : target.Meal.Price2;
			if (target.Left <= 0)
				throw Bad(3, "Sold out");
			if (price > order.Price && t.Disponsible(u) < price - order.Price)
				throw Bad(3, "Insufficient credit");

			t.Charge(order, order.Price, "Changed");
			order.Item.Left++;
			order.Item = target;
			order.Price = price;
			target.Left--;
			t.Charge(order, -price, "Order");
			return OrderItem(t, order);
		}

		private static IEnumerable<Canteen> AltCanteens(Tenant t, User u, int idOrder)
		{
			var order = Own(t, u, idOrder, NotFound("Unknown order"));
			var meal = order.Item.Meal;
			return t.Canteens.Where(k => k.IdCanteen == meal.Canteen || t.Items.Any(i => i.Date == order.Item.Date
				&& i.Meal.Canteen == k.IdCanteen && i.Meal.Kind == meal.Kind && i.Meal.Alt == meal.Alt && i.Left > 0));
		}

		private static IEnumerable<object> Slips(Tenant t, User u, DateTime start, DateTime end) =>
			u.Slips.Where(s => s.SaleTime.Date >= start && s.SaleTime.Date <= end).Select(s => new
			{
				SalesSlipId = s.Id, AccountBalanceId = s.EntryId, AppInstallationId = s.Terminal, AppInstallatioName = s.TerminalName,
				s.ManualLogin, SalesSlipNumber = s.Number, TimeStamp = s.SaleTime, s.SaleTime,
			});

		/// <summary>
		/// A monospaced receipt, which the client puts inside a pre element as it is.
		/// </summary>
		private static string Preview(Tenant t, User u, string number)
		{
			var slip = u.Slips.FirstOrDefault(s => s.Number.ToString() == number) ?? throw NotFound("Unknown sales slip");
			var text = new StringBuilder($"{slip.TerminalName}\nReceipt {slip.Number}\n{slip.SaleTime:dd.MM.yyyy HH:mm}\n{new string('-', 32)}\n");
			foreach (var line in slip.Lines)
				text.Append($"{line.Qty,2} x {line.Text,-18}{(line.Qty * line.Price).ToString("F2", CultureInfo.InvariantCulture),9}\n");
			text.Append($"{new string('-', 32)}\nTotal {slip.Lines.Sum(l => l.Qty * l.Price).ToString("F2", CultureInfo.InvariantCulture),22} {t.Currency}\n");
			return WebUtility.HtmlEncode(text.ToString());
		}

		private static object Question(Question q) => new
		{
			IdCampaignQuestionItem = q.Id, Answers = q.Answers.Select((a, i) => new { IdCampaignAnswerItem = i + 1, Text = a }),
			q.Text, q.RenderAsRating, CanteenInfo = (object)null, DateInfo = (object)null, MealInfo = (object)null,
		};

		private static object Answer(User u, Question q, int idAnswer)
		{
			if (q == null || idAnswer < 1 || idAnswer > q.Answers.Length)
				throw NotFound("Unknown question or answer");
			if (!u.Answers.TryAdd(q.Id, idAnswer))
				throw Failed("The question has already been answered");
			return Question(q);
		}

		private static JsonObject Gdpr(Tenant t, User u)
		{
			var info = (JsonObject)u.Gdpr.DeepClone();
			info["HasPermission"] = u.Consent;
			info["ShowDetail"] = u.Consent;
			info["ExpirationMonths"] = t.GdprExpirationMonths;
			info["AdditionalInfo"] = new JsonArray();
			info["LoginName"] = u.Login;
			info["Cards"] = new JsonArray(u.Cards.Select(card => (JsonNode)card).ToArray());
			return info;
		}

		private static bool AddConsent(Tenant t, User u)
		{
			if (!t.On("GdprSupport"))
				return false;
			(u.Consent, u.ConsentOnline, u.ConsentFromStaff, u.ConsentTime, u.ConsentOwner) = (true, true, false, DateTime.Now, u.Login);
			return true;
		}

		/// <summary>
		/// Revoking consent with endNutrition also ends the user's meal service from tomorrow on.
		/// </summary>
		private static bool CancelConsent(Tenant t, User u, bool endNutrition)
		{
			if (!t.On("GdprSupport") || ((bool?)t.Settings["GdprSettings"]?["DisabledRevoke"] ?? false))
				return false;
			(u.Consent, u.ConsentTime) = (false, null);
			u.Ended |= endNutrition;
			return true;
		}

		private static IEnumerable<object> Receivables(User u, DateTime start, DateTime end) =>
			u.Receivables.Where(r => Tenant.Today.AddDays(r.Day) >= start && Tenant.Today.AddDays(r.Day) <= end).Select(r => new
			{
				r.Id, r.User, r.Description, r.AmountTotal, r.AmountRemaining, r.VAT,
				DateDue = r.DueDays == null ? (DateTime?)null : Tenant.Today.AddDays(r.Day + r.DueDays.Value),
				DateTax = Tenant.Today.AddDays(r.Day), DateCreated = Tenant.Today.AddDays(r.Day),
			});

		private static DateTime? MarkRead(User u, int id, bool read)
		{
			var sms = u.Sms.FirstOrDefault(m => m.Id == id) ?? throw NotFound("Unknown message");
			sms.ReadDate = read ? DateTime.Now : null;
			return sms.ReadDate;
		}
	}
}
