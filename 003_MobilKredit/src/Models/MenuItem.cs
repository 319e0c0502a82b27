/*
 * One dish offered on a menu day, built once from server data and bound to a list cell. Most
 * values are fixed at construction; MenuSetting is attached afterwards and decides which extras
 * appear. ColumnDescription and ColumnPrice compute the two display columns on each read by
 * appending lines and trimming the trailing newline. ColumnPrice also asks MenuService whether the
 * item is in its time range. Without MenuSetting every CanShow flag is false and ColumnPrice is
 * null.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using Ordering.Domain.Models;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace MobilKredit.Models
{
    public class MenuItem : BindableBase, IMenuItemDto
    {
        /// <summary>
        /// Kept nullable as received; RemainingMessCount turns null into 0 on read.
        /// </summary>
        private int? _remainingMessCount;


        public MenuItem(int idMenuItem, short mealKind, string mealKindDescription, short mealAlt, decimal? price, decimal? price2, string currencySymbol,
            bool? isFromExchange, bool? existPicture, bool existDetail, string mealAltDescription, int? remainingMessCount, string unorderableMessage,
            IEnumerable<string> allergens, IEnumerable<int> pictogramIds, string note, ObservableCollection<PictogramItem> pictograms, string massSize,
            bool isOrdered, DateTime selectedDateTimeMenu)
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
            _remainingMessCount = remainingMessCount;
            UnorderableMessage = unorderableMessage;
            Allergens = allergens;
            PictogramIds = pictogramIds;
            Note = note;
            Pictograms = pictograms;
            MassSize = massSize;
            IsOrdered = isOrdered;
            SelectedDateTimeMenu = selectedDateTimeMenu;

            // Without pictograms PictogramsImageSource stays null, so bindings must handle a null
            // array.
            if (Pictograms == null)
                return;

            // Snapshot taken once, so later changes to the Pictograms collection are not reflected
            // in this array.
            PictogramsImageSource = Pictograms.Select(x => x.PictogramImage).ToArray();
        }

        public DateTime SelectedDateTimeMenu { get; }

        public int IdMenuItem { get; }

        public short MealKind { get; }

        public string MealKindDescription { get; }

        public short MealAlt { get; }

        public decimal? Price { get; }

        public decimal? Price2 { get; }

        public string CurrencySymbol { get; }

        public bool? IsFromExchange { get; }

        public bool? ExistPicture { get; }

        public bool ExistDetail { get; }

        public string MealAltDescription { get; }

        public int? RemainingMessCount
        {
            get
            {
                // Never null despite the nullable type: a missing count reads as 0.
                return _remainingMessCount ?? 0;
            }
        }

        public string RemainingMessCountString
        {
            get
            {
                // The resource prefix, a space, then the count; a count of 3 ends in " 3", and a
                // missing count ends in " 0".
                return Resources.MobilKredit.ServingSize + " " + RemainingMessCount.ToString();
            }
        }

        public string UnorderableMessage { get; }

        public IEnumerable<string> Allergens { get; }

        /// <summary>
        /// Joins with a comma and space, so ["A", "B"] gives "A, B"; a null Allergens makes
        /// String.Join throw.
        /// </summary>
        public string AllergensConcatenate { get { return String.Join(", ", Allergens); } }

        public IEnumerable<int> PictogramIds { get; }
        public ObservableCollection<PictogramItem> Pictograms { get; }
        public ImageSource[] PictogramsImageSource { get; }

        public string Note { get; }

        public MenuSettingsItem MenuSetting
        {
            get; set;
        }

        public bool CanShowMassSize
        {
            get
            {
                // Mass size shows only when a setting exists, allows it, and MassSize has text.
                if (MenuSetting != null && MenuSetting.ShowMassSize)
                {
                    if (string.IsNullOrEmpty(MassSize))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                {
                    return false;
                }
            }
        }
        public bool CanShowRemainingMessCount
        {
            get
            {
                if (MenuSetting == null)
                    return false;

                return MenuSetting.ShowRemainingMessCount;
            }
        }

        public bool CanShowMealPicture
        {
            get
            {
                if (MenuSetting == null)
                    return false;

                // ExistPicture is nullable, so comparing to true treats null as no picture.
                return MenuSetting.ShowMealPicture && (ExistPicture == true);                
            }
        }

        public string ColumnDescription
        {
            get
            {
                var sbDescription = new StringBuilder();

                // Without an alternative description the whole column is null, even when a mass
                // size or message exists.
                if (string.IsNullOrWhiteSpace(MealAltDescription))
                    return null;

                sbDescription.AppendLine(MealAltDescription);

                if (CanShowMassSize)
                    sbDescription.AppendLine(MassSize);

                if (!String.IsNullOrWhiteSpace(UnorderableMessage))
                    sbDescription.AppendLine(UnorderableMessage);

                // AppendLine leaves a trailing newline, which is trimmed off, so
                // "Soup\nUnavailable\n" becomes "Soup\nUnavailable".
                return sbDescription.ToString().TrimEnd(Environment.NewLine.ToCharArray());
            }
        }

        public string ColumnPrice
        {
            get
            {
                var sbPrice = new StringBuilder(50);

                // Checked first, so MenuService is not called for an item without settings.
                if (MenuSetting == null)
                    return null;

                // Outside the time range the whole column is hidden, including the exchange, count
                // and photo lines.
                if (!MenuService.CheckMenuInTimeRange(this))
                    return null;

                // Prices use two decimals in the current culture: 45.5 with symbol "EUR" gives
                // "45.50 EUR" under an English culture.
                switch (MenuSetting.VisiblePrices)
                {
                    case Symenex.Models.VisiblePrices.Subsidized:
                        sbPrice.AppendLine(string.Format("{0:n2} {1}", Price, CurrencySymbol));
                        break;
                    case Symenex.Models.VisiblePrices.Unsubsidized:
                        sbPrice.AppendLine(string.Format("{0:n2} {1}", Price2, CurrencySymbol));
                        break;
                    case Symenex.Models.VisiblePrices.Both:
                        // Equal prices, including both null, print once; otherwise Price and then
                        // Price2 go on separate lines. A null price formats as empty text, leaving
                        // only a space and the symbol.
                        if (Price == Price2)
                        {
                            sbPrice.AppendLine(string.Format("{0:n2} {1}", Price, CurrencySymbol));
                        }
                        else
                        {
                            sbPrice.AppendLine(string.Format("{0:n2} {1}", Price, CurrencySymbol));
                            sbPrice.AppendLine(string.Format("{0:n2} {1}", Price2, CurrencySymbol));
                        }
                        break;
                    case Symenex.Models.VisiblePrices.None:
                        // None leaves the price part empty, but the extra lines below can still be
                        // added.
                        sbPrice.Clear();
                        break;
                    default:
                        // Any other enum value stops rendering with an exception.
                        throw new ArgumentOutOfRangeException("PriceConverter", MenuSetting.VisiblePrices, "Nepodporovana hodnota");
                }


                // Extra lines follow the price in a fixed order: exchange marker, remaining count,
                // then photo hint.
                if (IsFromExchange != null && IsFromExchange.Value)
                {
                    sbPrice.AppendLine(Resources.MobilKredit.Exchange);
                }
                if (CanShowRemainingMessCount)
                {
                    sbPrice.AppendLine(RemainingMessCountString);
                }
                if (CanShowMealPicture)
                {
                    sbPrice.AppendLine(Resources.MobilKredit.Photo);
                }

                // When nothing was appended this returns an empty string, not null.
                return sbPrice.ToString().TrimEnd(Environment.NewLine.ToCharArray());
            }
        }


        public string MassSize { get; }

        public bool IsOrdered { get; }
    }
}
