/*
 * Describes one menu entry: meal kind and alternative, prices and currency, picture, detail,
 * exchange and ordered flags, remaining count, allergens, pictogram ids, note and size. Every
 * property is get-only, so values are fixed once by the constructor.
 */
using System.Collections.Generic;

namespace Ordering.Domain.Models
{
	public class MenuItemDto: IMenuItemDto
	{
		public MenuItemDto(int idMenuItem, short mealKind, string mealKindDescription, short mealAlt, decimal? price, decimal? price2, string currencySymbol, bool? isFromExchange, bool? existPicture,
						   bool existDetail, string mealAltDescription, int? remainingMessCount, string unorderableMessage,
						   IEnumerable<string> allergens, IEnumerable<int> pictogramIds, string note, string massSize, bool isOrdered)
		{
			IdMenuItem = idMenuItem;
			MealKind = mealKind;
			MealKindDescription = mealKindDescription;
			MealAlt = mealAlt;
			Price = price;
			Price2 = price2;
			CurrencySymbol = currencySymbol;
			IsFromExchange = isFromExchange;
			ExistPicture = existPicture;
			ExistDetail = existDetail;
			MealAltDescription = mealAltDescription;
			RemainingMessCount = remainingMessCount;
			UnorderableMessage = unorderableMessage;
			Allergens = allergens;
			PictogramIds = pictogramIds;
			Note = note;
			MassSize = massSize;
			IsOrdered = isOrdered;
		}

		public int IdMenuItem { get; }
		public short MealKind { get; }
		public string MealKindDescription { get; }
		public short MealAlt { get; }
		public decimal? Price { get; }
		public decimal? Price2 { get; }
		/// <summary>
		/// Recomputed on each read by string concatenation. A null Price contributes an empty
		/// string, so a price of 4.50 with symbol "€" gives "4.50 €" and a null price gives " €".
		/// The decimal is formatted with the current culture.
		/// </summary>
		public string BindingPrice => Price + " " + CurrencySymbol;
		public string CurrencySymbol { get; }
		public bool? IsFromExchange { get; }
		public bool? ExistPicture { get; }
		public bool ExistDetail { get; }
		public string MealAltDescription { get; }
		public int? RemainingMessCount { get; }
		public string UnorderableMessage { get; }
		/// <summary>
		/// Both sequences are kept as given, so a lazily evaluated sequence is enumerated again on
		/// every read.
		/// </summary>
		public IEnumerable<string> Allergens { get; }
		public IEnumerable<int> PictogramIds { get; }
		public string Note { get; }
		public string MassSize { get; }
		public bool IsOrdered { get; }
	}
}
