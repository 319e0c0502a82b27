using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    /// <summary>
    /// Explicit numeric values pin each movement kind to a fixed number, so existing members must
    /// keep their values when new ones are added.
    /// </summary>
    public enum AccountHistoryItemType
    {
        //
        // Souhrn:
        //     Vklad hotovost
        CashDeposit = 0,
        //
        // Souhrn:
        //     Bezhotovostni vklad
        DepositByDrawback = 1,
        //
        // Souhrn:
        //     Úhrada za stravu stravenkou
        PaymentForMealTicket = 2,
        //
        // Souhrn:
        //     Výdaj hotovostí
        CashWithdrawal = 3,
        //
        // Souhrn:
        //     Výdaj bezhotovostní
        TransferWithdrawal = 4,
        //
        // Souhrn:
        //     Výdaj poplatek za vydání
        Charge = 5,
        //
        // Souhrn:
        //     Výdaj prostrednictvim PC za letní období
        Settlement = 6,
        //
        // Souhrn:
        //     Výdaj platební kartou
        CardPayment = 7,
        //
        // Souhrn:
        //     Vklad platební kartou
        CardDeposit = 8,
        //
        // Souhrn:
        //     Objednavky kredit
        MealTicketOrder = 9,
        //
        // Souhrn:
        //     Vklad bezhotovostne
        TransferDeposit = 10,
        //
        // Souhrn:
        //     Vklad, Ceniky odpocet dotace
        CateringSubsidy = 11,
        //
        // Souhrn:
        //     Výdaj, Ceniky odpocet dotace
        CateringSubsidyTax = 12,
        //
        // Souhrn:
        //     Stav účtu, výchozí
        StartCreditBalance = 13,
        //
        // Souhrn:
        //     Výdaj za objednávku stravy
        MealOrder = 14,
        //
        // Souhrn:
        //     Blokace stravy
        Blocking = 15,
        //
        // Souhrn:
        //     Stav účtu, aktuální
        EndCreditBalance = 16
    }
}
