/*
 * Builds the label-and-value rows of detail lists from account history entries, user info, menu
 * items, orders and accommodation receivables, and gives the label text for an order cancellation
 * mode. Each builder tests a source field with SetVisibilityConverter.GetVisibility. Only when
 * that test passes does it append one ListViewDataTemplateSource with an icon, a localized title
 * and formatted data, so row order follows the order of the checks. Currency symbol, language,
 * menu settings and the user's image preference come from the IGlobalInformation given to the
 * constructor and are read when a list is built. Delegate commands from the caller are attached to
 * rows or subtitles, so taps reach the caller.
 */
using System;
using System.Collections.Generic;
using MobilKredit.Models;
using Symenex.Common.Utils;
using Prism.Commands;
using Xamarin.Forms;
using System.Linq;
using Symenex.Common.Services;
using MobilKredit.Converters;
using MobilKredit.Models.ListViewModels;
using MobilKredit.Resources;
using MobilKredit.Theme;
using MenuItem = MobilKredit.Models.MenuItem;

namespace MobilKredit.Services
{
    using MobilKredit = MobilKredit.Resources.MobilKredit;

    /// <summary>
    /// Holds no state besides GlobalInfo; each List-returning builder creates a new list per call,
    /// so callers may change a result without affecting later calls.
    /// </summary>
    public class ListViewItemsSourceService
    {
        public ListViewItemsSourceService(IGlobalInformation globalInformation)
        {
            GlobalInfo = globalInformation;
        }

        /// <summary>
        /// Only the constructor assigns it, so every builder reads settings through the same object
        /// for the service's lifetime.
        /// </summary>
        public IGlobalInformation GlobalInfo { get; private set; }

        #region Account History

        /// <summary>
        /// Lazy iterator: no row is built until the result is enumerated, and each enumeration
        /// reads historyItem again, so changes made to the item between enumerations show up in the
        /// rows. Rows come in the order date, kind, deposit, movement, total, and the date uses the
        /// culture's short date pattern "d".
        /// </summary>
        public IEnumerable<ListViewDataTemplateSource> CreateEndCreditBalance(AccountHistoryItem historyItem)
        {
            if (SetVisibilityConverter.GetVisibility(historyItem.Date))
            {
                yield return new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Calendar,
                    Title = MobilKredit.DateMove,
                    Data = historyItem.Date.ToString("d")
                };
            }

            if (SetVisibilityConverter.GetVisibility(historyItem.ActionDescription))
            {
                yield return new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.CreditCard,
                    Title = MobilKredit.KindMove,
                    Data = historyItem.ActionDescription
                };
            }

            // Visibility is decided on the raw Deposit value while the row displays the
            // preformatted DepositWithSymbol; AccountMovement below is handled the same way.
            if (SetVisibilityConverter.GetVisibility(historyItem.Deposit))
            {
                yield return new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.InfoCircle,
                    Title = MobilKredit.Deposit,
                    Data = historyItem.DepositWithSymbol
                };
            }

            if (SetVisibilityConverter.GetVisibility(historyItem.AccountMovement))
            {
                yield return new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.InfoCircle,
                    Title = MobilKredit.Transaction,
                    Data = historyItem.AccountMovementWithSymbol
                };
            }

            // Total is displayed as it is, without the symbol-bearing variant used for deposit and
            // movement.
            if (SetVisibilityConverter.GetVisibility(historyItem.Total))
            {
                yield return new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.InfoCircle,
                    Title = MobilKredit.Total,
                    Data = historyItem.Total
                };
            }
        }

        #endregion Account History

        #region User

        /// <summary>
        /// Builds five rows in a fixed order: name, credit balance, disposable balance, and voucher
        /// counts for this month and next. Only commands[0] is read, and only when payment is
        /// supported; extra commands are ignored, and a call with no commands leaves the balance
        /// row without a recharge link.
        /// </summary>
        internal List<ListViewDataTemplateSource> CreateUserInfo(UserInfo user, params DelegateCommand[] commands)
        {
            var rows = new List<ListViewDataTemplateSource>
            {
                new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.User,
                    Title = MobilKredit.User,
                    Data = user.Name
                },
                new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.CreditCard,
                    Title = MobilKredit.Balance,
                    Data = user.CreditBalance.ToString("n2") + " " + GlobalInfo.SystemSettings.CurrencySymbol
                }
            };

            // This must run while the list holds only the two initial rows, so Last() is the
            // balance row. Moved after the later Add calls, it would put the recharge link on the
            // next-month voucher row instead.
            if (GlobalInfo.SystemSettings.MenuSettings.IsPaymentSupported && commands.Any())
            {
                rows.Last().SubTitle = MobilKredit.RechargeAccount.ToUpper();
                rows.Last().CommandSubTitle = commands[0];
                rows.Last().TextColorSubTitle = ThemeManager.GetColor("IsUriColor");
                rows.Last().ShowSubTitle = true;
            }

            rows.Add(new ListViewDataTemplateSource
            {
                IconizeIcon = FontAwesomeIcons.CreditCard,
                Title = MobilKredit.DisposBalance,
                Data = user.DisponsibleCreditBalance.ToString("n2") + " " + GlobalInfo.SystemSettings.CurrencySymbol
            });

            rows.Add(new ListViewDataTemplateSource
            {
                IconizeIcon = FontAwesomeIcons.InfoCircle,
                Title = MobilKredit.VoucherCountTitle + " " + DateTime.Now.ToString("MMMM"),
                Data = user.VoucherCurrentMonthCount,
            });

            rows.Add(new ListViewDataTemplateSource
            {
                IconizeIcon = FontAwesomeIcons.InfoCircle,
                Title = MobilKredit.VoucherCountTitle + " " + DateTime.Now.AddMonths(1).ToString("MMMM"),
                Data = user.VoucherNextMonthCount,
            });
            return rows;
        }

        #endregion User

        #region Menu

        /// <summary>
        /// Eager counterpart of CreateEndCreditBalance with the same kind, deposit, movement and
        /// total rows, plus execution time and location. Here the date is shown with its weekday
        /// name in the app language instead of the short date pattern.
        /// </summary>
        public List<ListViewDataTemplateSource> CreateMeal(AccountHistoryItem historyItem)
        {
            var list = new List<ListViewDataTemplateSource>();
            if (SetVisibilityConverter.GetVisibility(historyItem.Date))
            {
                list.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Calendar,
                    Title = MobilKredit.DateMove,
                    Data = DateTimeHelper.GetDateWithNameOfWeek(historyItem.Date, GlobalInfo.Language)
                });
            }

            if (SetVisibilityConverter.GetVisibility(historyItem.ActionDateTime))
            {
                list.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Clock,
                    Title = MobilKredit.TimeExecution,
                    Data = historyItem.ActionDateTime?.ToString("g")
                });
            }

            if (SetVisibilityConverter.GetVisibility(historyItem.ActionLocation))
            {
                list.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.MapMarker,
                    Title = MobilKredit.PlaceExecution,
                    Data = historyItem.ActionLocation
                });
            }

            if (SetVisibilityConverter.GetVisibility(historyItem.ActionDescription))
            {
                list.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.CreditCard,
                    Title = MobilKredit.KindMove,
                    Data = historyItem.ActionDescription
                });
            }

            if (SetVisibilityConverter.GetVisibility(historyItem.Deposit))
            {
                list.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.InfoCircle,
                    Title = MobilKredit.Deposit,
                    Data = historyItem.DepositWithSymbol
                });
            }

            if (SetVisibilityConverter.GetVisibility(historyItem.AccountMovement))
            {
                list.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.InfoCircle,
                    Title = MobilKredit.Transaction,
                    Data = historyItem.AccountMovementWithSymbol
                });
            }

            if (SetVisibilityConverter.GetVisibility(historyItem.Total))
            {
                list.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.InfoCircle,
                    Title = MobilKredit.Total,
                    Data = historyItem.Total
                });
            }
            return list;
        }

        /// <summary>
        /// Rows appear in a fixed order: date, canteen, meal, detail link, allergens, note, prices,
        /// remaining portions, unorderable message, serving size, photo, then three empty entries.
        /// commands[0] is read only when the detail row is shown, and commands[1] only when the
        /// photo row is shown. The array must therefore be long enough for whichever of those rows
        /// the item enables.
        /// </summary>
        public List<ListViewDataTemplateSource> CreateMenuInfo(MenuItem menuItem, Canteen canteen, DateTime menuDate, ImageSource imageSource, DelegateCommand[] commands)
        {
            var rows = new List<ListViewDataTemplateSource>();
            if (SetVisibilityConverter.GetVisibility(menuDate))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Calendar,
                    Title = MobilKredit.Date,
                    Data = DateTimeHelper.GetDateWithNameOfWeek(menuDate, GlobalInfo.Language)
                });
            }

            if (SetVisibilityConverter.GetVisibility(canteen.CanteenDescription))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Home,
                    Title = MobilKredit.Canteen,
                    Data = canteen.CanteenDescription
                });
            }

            if (SetVisibilityConverter.GetVisibility(menuItem.MealAltDescription))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Meal,
                    Title = MobilKredit.Meal,
                    Data = menuItem.MealAltDescription,
                    PrevTitle = menuItem.MealKindDescription,
                    ShowPrevTitle = true,
                    TextColorPrevTitle = Color.Red
                });
            }

            // ExistDetail decides the detail row; its data is a fixed load prompt, and tapping it
            // runs commands[0].
            if (SetVisibilityConverter.GetVisibility(menuItem.ExistDetail))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Meal,
                    Title = MobilKredit.MenuDetail,
                    Data = MobilKredit.MenuDetailLoad,
                    Command = commands[0]
                });
            }

            if (SetVisibilityConverter.GetVisibility(menuItem.AllergensConcatenate))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.TriangleExclamation,
                    Title = MobilKredit.Alergens,
                    Data = menuItem.AllergensConcatenate
                });
            }

            if (SetVisibilityConverter.GetVisibility(menuItem.Note))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Note,
                    Title = MobilKredit.Note,
                    Data = menuItem.Note
                });
            }

            // Prices are considered only when the item has a MenuSetting and
            // MenuService.CheckMenuInTimeRange accepts it; otherwise no price row is added,
            // whatever VisiblePrices says.
            ListViewDataTemplateSource viewDataTemplateSource = null;
            if (menuItem.MenuSetting != null)
            {
                if (MenuService.CheckMenuInTimeRange(menuItem))
                {
                    // Subsidized shows Price, Unsubsidized shows Price2, Both shows Price then
                    // Price2, and None adds nothing. SetPrice still drops each price row whose
                    // price is not visible, so Both can yield zero, one or two rows. An enum value
                    // outside these four throws ArgumentOutOfRangeException.
                    switch (menuItem.MenuSetting.VisiblePrices)
                    {
                        case Symenex.Models.VisiblePrices.Subsidized:
                            viewDataTemplateSource = SetPrice(MobilKredit.PriceSubsidFull, menuItem.Price, menuItem.CurrencySymbol);
                            if (viewDataTemplateSource != null)
                            {
                                rows.Add(viewDataTemplateSource);
                            }
                            break;
                        case Symenex.Models.VisiblePrices.Unsubsidized:
                            viewDataTemplateSource = SetPrice(MobilKredit.PriceNotSubsidFull, menuItem.Price2, menuItem.CurrencySymbol);
                            if (viewDataTemplateSource != null)
                            {
                                rows.Add(viewDataTemplateSource);
                            }

                            break;
                        case Symenex.Models.VisiblePrices.Both:
                            viewDataTemplateSource = SetPrice(MobilKredit.PriceSubsidFull, menuItem.Price, menuItem.CurrencySymbol);
                            if (viewDataTemplateSource != null)
                            {
                                rows.Add(viewDataTemplateSource);
                            }

                            viewDataTemplateSource = SetPrice(MobilKredit.PriceNotSubsidFull, menuItem.Price2, menuItem.CurrencySymbol);
                            if (viewDataTemplateSource != null)
                            {
                                rows.Add(viewDataTemplateSource);
                            }

                            break;
                        case Symenex.Models.VisiblePrices.None:
                            viewDataTemplateSource = null;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            // Remaining portions appear only when CanShowRemainingMessCount passes the converter;
            // the count is converted with Convert.ToInt32 before display.
            if (SetVisibilityConverter.GetVisibility(menuItem.CanShowRemainingMessCount))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.ChartLine,
                    Title = MobilKredit.RemainingPortions,
                    Data = Convert.ToInt32(menuItem.RemainingMessCount)
                });
            }

            // The flag is true exactly when there is no unorderable message. The "negat" parameter
            // tells the converter how to map that flag to visibility, and the row itself shows the
            // message.
            var isNegation = menuItem.UnorderableMessage == null;
            if (SetVisibilityConverter.GetVisibility(isNegation, "negat"))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.InfoCircle,
                    Title = MobilKredit.Information,
                    Data = menuItem.UnorderableMessage
                });
            }

            if (SetVisibilityConverter.GetVisibility(menuItem.CanShowMassSize))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.BalanceScale,
                    Title = MobilKredit.ServingSizeFull,
                    Data = menuItem.MassSize
                });
            }
            if (SetVisibilityConverter.GetVisibility(menuItem.CanShowMealPicture))
            {
                // The row text takes the theme's icon color. The image is attached only when the
                // user's ShowImage setting is on; otherwise the row keeps just the load text and
                // commands[1].
                var textColorImage = ThemeManager.GetColor("IconizeIconColor");
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Image,
                    Title = MobilKredit.MealPhoto,
                    Data = MobilKredit.LoadPhoto,
                    DataImage = GlobalInfo.User.ShowImage ? imageSource : null,
                    ShowImage = GlobalInfo.User.ShowImage,
                    TextColor = textColorImage,
                    Command = commands[1]
                });
            }

            // Three empty entries always follow the content rows, so the list holds at least three
            // items even when no field is visible.
            rows.Add(new ListViewDataTemplateSource());
            rows.Add(new ListViewDataTemplateSource());
            rows.Add(new ListViewDataTemplateSource());

            return rows;
        }

        /// <summary>
        /// Returns null when the converter hides the price, which lets callers skip the row.
        /// Otherwise it formats like the balance rows: with a culture that uses "." as the decimal
        /// mark, price 8.5 and symbol "€" give "8.50 €".
        /// </summary>
        private ListViewDataTemplateSource SetPrice(string textTranslate, decimal? price, string priceSymbol)
        {
            return !SetVisibilityConverter.GetVisibility(price) ? null : new ListViewDataTemplateSource
            {
                IconizeIcon = FontAwesomeIcons.CreditCard,
                Title = textTranslate,
                Data = price?.ToString("n2") + " " + priceSymbol
            };
        }

        /// <summary>
        /// commands may be null by default, and then the rows get no commands. commands[0] is the
        /// date row's; commands[1] (change meal) and commands[2] (change canteen) are read only
        /// when changing canteen and meal is supported and the order allows it.
        /// </summary>
        public List<ListViewDataTemplateSource> CreateOrderInfo(OrderItem orderItem, Color priceColor, DelegateCommand[] commands = null)
        {
            // Rows are date, meal, meal kind, canteen and price, each skipped when its field is
            // not visible.
            var rows = new List<ListViewDataTemplateSource>();
            if (SetVisibilityConverter.GetVisibility(orderItem.Date))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Calendar,
                    Title = MobilKredit.Date,
                    Data = DateTimeHelper.GetDateWithNameOfWeek(orderItem.Date.Date, GlobalInfo.Language),
                    SubTitle = MobilKredit.AddToCalendar.ToUpper(),
                    CommandSubTitle = commands?[0],
                    TextColorSubTitle = ThemeManager.GetColor("IsUriColor"),
                    ShowSubTitle = true
                });
            }

            if (SetVisibilityConverter.GetVisibility(orderItem.MealAltDescription))
            {
                var row = new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Meal,
                    Title = MobilKredit.Meal,
                    Data = orderItem.MealAltDescription
                };

                // The change-meal link needs both the global setting and the per-order flag; if
                // either is false, the row stays plain.
                if (GlobalInfo.SystemSettings.MenuSettings.IsChangeCanteenAndAlternativeSupported && orderItem.CanChangeAlternative)
                {
                    row.SubTitle = MobilKredit.ChangeMeal.ToUpper();
                    row.CommandSubTitle = commands?[1];
                    row.TextColorSubTitle = ThemeManager.GetColor("IsUriColor");
                    row.ShowSubTitle = true;
                }

                rows.Add(row);
            }

            if (SetVisibilityConverter.GetVisibility(orderItem.MealKindDescription))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Bars,
                    Title = MobilKredit.KindMeal,
                    Data = orderItem.MealKindDescription
                });
            }

            if (SetVisibilityConverter.GetVisibility(orderItem.CanteenDescription))
            {
                var row = new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Home,
                    Title = MobilKredit.Canteen,
                    Data = orderItem.CanteenDescription
                };

                // Same double condition as the meal row, but checked against CanChangeCanteen and
                // wired to commands[2].
                if (GlobalInfo.SystemSettings.MenuSettings.IsChangeCanteenAndAlternativeSupported && orderItem.CanChangeCanteen)
                {
                    row.SubTitle = MobilKredit.ChangeCanteen.ToUpper();
                    row.CommandSubTitle = commands?[2];
                    row.TextColorSubTitle = ThemeManager.GetColor("IsUriColor");
                    row.ShowSubTitle = true;
                }

                rows.Add(row);
            }

            // Visibility is tested on Price, but the displayed text is BindingPrice, drawn in the
            // caller's priceColor.
            if (SetVisibilityConverter.GetVisibility(orderItem.Price))
            {
                var row = new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.CreditCard,
                    Title = MobilKredit.Price,
                    Data = orderItem.BindingPrice,
                    TextColor = priceColor
                };

                rows.Add(row);
            }

            return rows;
        }

        #endregion Menu

        #region AccommodationReceivables

        /// <summary>
        /// Up to eight rows in order: number, description, total amount, remaining amount, due
        /// date, tax date, creation date and creator.
        /// </summary>
        public List<ListViewDataTemplateSource> CreateAccommodationReceivables(AccommodationReceivables item)
        {
            var rows = new List<ListViewDataTemplateSource>();
            if (SetVisibilityConverter.GetVisibility(item.Id))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.InfoCircle,
                    Title = MobilKredit.ReceivableNumber,
                    Data = item.Id
                });
            }

            if (SetVisibilityConverter.GetVisibility(item.Description))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Note,
                    Title = MobilKredit.ReceivableDescription,
                    Data = item.Description
                });
            }

            if (SetVisibilityConverter.GetVisibility(item.AmountTotal))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Cash,
                    Title = MobilKredit.ReceivableAmountTotal,
                    Data = $"{item.AmountTotal} {GlobalInfo.SystemSettings.CurrencySymbol}"
                });
            }

            if (SetVisibilityConverter.GetVisibility(item.AmountRemaining))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Cash,
                    Title = MobilKredit.ReceivableAmountRemaining,
                    Data = $"{item.AmountRemaining} {GlobalInfo.SystemSettings.CurrencySymbol}"
                });
            }

            if (SetVisibilityConverter.GetVisibility(item.DateDue))
            {
                // DateDue is nullable, hence ?.; the tax and creation dates are formatted directly
                // with the short date pattern.
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Calendar,
                    Title = MobilKredit.ReceivableDateDue,
                    Data = item.DateDue?.ToString("d")
                });
            }

            if (SetVisibilityConverter.GetVisibility(item.DateTax))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Calendar,
                    Title = MobilKredit.ReceivableDuzp,
                    Data = item.DateTax.ToString("d")
                });
            }

            if (SetVisibilityConverter.GetVisibility(item.DateCreated))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.Calendar,
                    Title = MobilKredit.ReceivableDateCreated,
                    Data = item.DateCreated.ToString("d")
                });
            }

            if (SetVisibilityConverter.GetVisibility(item.User))
            {
                rows.Add(new ListViewDataTemplateSource
                {
                    IconizeIcon = FontAwesomeIcons.User,
                    Title = MobilKredit.ReceivableCreater,
                    Data = item.User
                });
            }

            return rows;
        }

        #endregion AccommodationReceivables

        #region OrderSummaryInfo

        /// <summary>
        /// Maps a cancellation mode to its localized action label. None yields an empty string, and
        /// any value outside the four known members yields the fixed, non-localized text "Unknown".
        /// </summary>
        public string GetTextFromMode(Symenex.Models.OrderCancellationMode cancellationMode)
        {
            switch (cancellationMode)
            {
                case Symenex.Models.OrderCancellationMode.Cancel:
                    return MobilKredit.CancelOrder;
                case Symenex.Models.OrderCancellationMode.None:
                    return string.Empty;
                case Symenex.Models.OrderCancellationMode.PlaceToExchange:
                    return MobilKredit.AddToExchange;
                case Symenex.Models.OrderCancellationMode.TakeFromExchange:
                    return MobilKredit.TakeFromExchange;
                default:
                    return "Unknown";
            }
        }

        #endregion OrderSummaryInfo
    }
}
