namespace MobilKredit.Symenex.Models
{
    /// <summary>
    /// Members have no explicit values, so their numbers follow declaration order; inserting or
    /// reordering members shifts every value after them.
    /// </summary>
    public enum AuthorizationType
    {
        /// <summary>
        /// Přihlašovaní z tabulky Kredit
        /// </summary>
        Kredit,

        /// <summary>
        /// Přihlašovaní pomocí domény a hesla
        /// </summary>
        LdapGeneral,

        /// <summary>
        /// Přihlašovaní pomocí domény a hesla nebo číslo karty z tabulky Kredit
        /// </summary>
        LdapCombined,

        /// <summary>
        /// Přihlašovaní pomocí tabulky OSU (AI) a hesla nebo číslo karty z tabulky Kredit
        /// </summary>
        MuniCombined,

        /// <summary>
        /// Přihlašovaní pomocí tabulky OSU (AI) a hesla nebo číslo karty z tabulky Kredit
        /// </summary>
        OsuCombined,

        /// <summary>
        /// Přihlašovaní pomocí domény. Heslem se stane login.
        /// </summary>
        LdapWithoutServiceAccount,

        /// <summary>
        /// Přihlašovaní pomocí domény. Heslem se stane login. nebo číslo karty z tabulky Kredit
        /// </summary>
        LdapWithoutServiceAccountCombined,

        /// <summary>
        /// Přihlašovaní pomocí OIDC
        /// </summary>
        Oidc,

        /// <summary>
        /// Přihlašovaní pomocí OIDC nebo číslo karty z tabulky Kredit
        /// </summary>
        OidcKreditCombined
    }
}
