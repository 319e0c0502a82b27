#pragma warning disable 1591

namespace MobilKredit.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MobilKredit {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MobilKredit() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobilKredit.Resources.MobilKredit", typeof(MobilKredit).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        internal static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accept.
        /// </summary>
        internal static string Accept {
            get {
                return ResourceManager.GetString("Accept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I request a delivery by by post to address:.
        /// </summary>
        internal static string AccommodationNotInSystem {
            get {
                return ResourceManager.GetString("AccommodationNotInSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transactions.
        /// </summary>
        internal static string AccountTransaction {
            get {
                return ResourceManager.GetString("AccountTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action.
        /// </summary>
        internal static string Action {
            get {
                return ResourceManager.GetString("Action", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action menu {0}.
        /// </summary>
        internal static string ActionMeal {
            get {
                return ResourceManager.GetString("ActionMeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add To Calendar.
        /// </summary>
        internal static string AddToCalendar {
            get {
                return ResourceManager.GetString("AddToCalendar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add To Auction.
        /// </summary>
        internal static string AddToExchange {
            get {
                return ResourceManager.GetString("AddToExchange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allergens.
        /// </summary>
        internal static string Alergens {
            get {
                return ResourceManager.GetString("Alergens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All kind of meal.
        /// </summary>
        internal static string AllKindMeal {
            get {
                return ResourceManager.GetString("AllKindMeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alt.
        /// </summary>
        internal static string Alt {
            get {
                return ResourceManager.GetString("Alt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choice of language.
        /// </summary>
        internal static string AppLanguage {
            get {
                return ResourceManager.GetString("AppLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A list of available application languages.
        /// </summary>
        internal static string AppLanguageExp {
            get {
                return ResourceManager.GetString("AppLanguageExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application settings.
        /// </summary>
        internal static string ApplicationSettings {
            get {
                return ResourceManager.GetString("ApplicationSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        internal static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto login.
        /// </summary>
        internal static string AutoLogin {
            get {
                return ResourceManager.GetString("AutoLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        internal static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have logged in with a different operator. Please log in with the {0} operator. Thank you..
        /// </summary>
        internal static string BadOtherOperator {
            get {
                return ResourceManager.GetString("BadOtherOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance.
        /// </summary>
        internal static string Balance {
            get {
                return ResourceManager.GetString("Balance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot save to calenda.
        /// </summary>
        internal static string CalendarFault {
            get {
                return ResourceManager.GetString("CalendarFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to calendar.
        /// </summary>
        internal static string CalendarSave {
            get {
                return ResourceManager.GetString("CalendarSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully added to calendar.
        /// </summary>
        internal static string CalendarSuccess {
            get {
                return ResourceManager.GetString("CalendarSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot find the app in the calendar.
        /// </summary>
        internal static string CalendatNotFound {
            get {
                return ResourceManager.GetString("CalendatNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is saved.
        /// </summary>
        internal static string CalenderSucees {
            get {
                return ResourceManager.GetString("CalenderSucees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Campaign.
        /// </summary>
        internal static string Campaign {
            get {
                return ResourceManager.GetString("Campaign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string CancelLow {
            get {
                return ResourceManager.GetString("CancelLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel operation.
        /// </summary>
        internal static string CancelOperation {
            get {
                return ResourceManager.GetString("CancelOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel order.
        /// </summary>
        internal static string CancelOrder {
            get {
                return ResourceManager.GetString("CancelOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login was canceled.
        /// </summary>
        internal static string CanNotLogin {
            get {
                return ResourceManager.GetString("CanNotLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canteen.
        /// </summary>
        internal static string Canteen {
            get {
                return ResourceManager.GetString("Canteen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canteen is not choice.
        /// </summary>
        internal static string CanteenIsNotSelected {
            get {
                return ResourceManager.GetString("CanteenIsNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change canteen.
        /// </summary>
        internal static string ChangeCanteen {
            get {
                return ResourceManager.GetString("ChangeCanteen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change language.
        /// </summary>
        internal static string ChangeLanguage {
            get {
                return ResourceManager.GetString("ChangeLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Done! Please, restart app.
        /// </summary>
        internal static string ChangeLanguageText {
            get {
                return ResourceManager.GetString("ChangeLanguageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change meal.
        /// </summary>
        internal static string ChangeMeal {
            get {
                return ResourceManager.GetString("ChangeMeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change provider.
        /// </summary>
        internal static string ChangeProvider {
            get {
                return ResourceManager.GetString("ChangeProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change theme.
        /// </summary>
        internal static string ChangeTheme {
            get {
                return ResourceManager.GetString("ChangeTheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change theme.
        /// </summary>
        internal static string ChangeThemes {
            get {
                return ResourceManager.GetString("ChangeThemes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complete.
        /// </summary>
        internal static string Complete {
            get {
                return ResourceManager.GetString("Complete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create order.
        /// </summary>
        internal static string CreateOrder {
            get {
                return ResourceManager.GetString("CreateOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data failed to load.
        /// </summary>
        internal static string DataNotLoaded {
            get {
                return ResourceManager.GetString("DataNotLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        internal static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delivery date.
        /// </summary>
        internal static string DateMove {
            get {
                return ResourceManager.GetString("DateMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datum a čas prodeje.
        /// </summary>
        internal static string DateTimeOfSales {
            get {
                return ResourceManager.GetString("DateTimeOfSales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete user.
        /// </summary>
        internal static string DeleteUser {
            get {
                return ResourceManager.GetString("DeleteUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deposit (CZK).
        /// </summary>
        internal static string Deposit {
            get {
                return ResourceManager.GetString("Deposit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        internal static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance after operation (CZK).
        /// </summary>
        internal static string DisposBalance {
            get {
                return ResourceManager.GetString("DisposBalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while loading the menu for this location..
        /// </summary>
        internal static string Error500 {
            get {
                return ResourceManager.GetString("Error500", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auction menu.
        /// </summary>
        internal static string Exchange {
            get {
                return ResourceManager.GetString("Exchange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDPR.
        /// </summary>
        internal static string Gdpr {
            get {
                return ResourceManager.GetString("Gdpr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electonic approval.
        /// </summary>
        internal static string GdprElectonicApproval {
            get {
                return ResourceManager.GetString("GdprElectonicApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of cafetaria attendance.
        /// </summary>
        internal static string GdprEndNutrition {
            get {
                return ResourceManager.GetString("GdprEndNutrition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are still a registered meal recipient.
        ///If you want to carry out account transactions and post orders in the e-Jídelna system, you no longer need your consent to the processing of personal data. You can no longer use the e-Jídelna services..
        /// </summary>
        internal static string GdprEndNutritionInfo {
            get {
                return ResourceManager.GetString("GdprEndNutritionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDPR – You have withdrawn your consent to the processing of personal information!.
        /// </summary>
        internal static string GdprPermisonSuccessRevoked {
            get {
                return ResourceManager.GetString("GdprPermisonSuccessRevoked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDPR – you have provided consent to the processing of personal information !.
        /// </summary>
        internal static string GdprPermisonSuccessSaved {
            get {
                return ResourceManager.GetString("GdprPermisonSuccessSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System error! Your consent to the processing of personal data has not been revoked. Please contact the cafeteria..
        /// </summary>
        internal static string GdprPermisonUnsuccessRevoked {
            get {
                return ResourceManager.GetString("GdprPermisonUnsuccessRevoked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System error! Your consent to the processing of personal data has not been completed. Please contact the cafeteria..
        /// </summary>
        internal static string GdprPermisonUnsuccessSaved {
            get {
                return ResourceManager.GetString("GdprPermisonUnsuccessSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revoke approval.
        /// </summary>
        internal static string GdprRevokeApproval {
            get {
                return ResourceManager.GetString("GdprRevokeApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are still a registered meal recipient.
        ///If you want to carry out account transactions and post orders in the e-Jídelna system, you no longer need your consent to the processing of personal data. You can still revoke your consent and thus prevent yourself from using the e-Jídelna services..
        /// </summary>
        internal static string GdprRevokeApprovalInformation {
            get {
                return ResourceManager.GetString("GdprRevokeApprovalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to revoke consent?.
        /// </summary>
        internal static string GdprRevokeQuestion {
            get {
                return ResourceManager.GetString("GdprRevokeQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDPR – You will continue to be able to make menu orders and use the information services in e-Jídelna. You will not be able to use the e-Cooling services..
        /// </summary>
        internal static string GdprTestInfoPersonalInformation {
            get {
                return ResourceManager.GetString("GdprTestInfoPersonalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional information.
        /// </summary>
        internal static string GdprTitleAdditionalInformation {
            get {
                return ResourceManager.GetString("GdprTitleAdditionalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Administrator&apos;s statement.
        /// </summary>
        internal static string GdprTitleAdministratorStatement {
            get {
                return ResourceManager.GetString("GdprTitleAdministratorStatement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing of personal data.
        /// </summary>
        internal static string GdprTitleAreementProcessingPersonalInfo {
            get {
                return ResourceManager.GetString("GdprTitleAreementProcessingPersonalInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank account.
        /// </summary>
        internal static string GdprTitleBankAccount {
            get {
                return ResourceManager.GetString("GdprTitleBankAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date of birth.
        /// </summary>
        internal static string GdprTitleBirthNumber {
            get {
                return ResourceManager.GetString("GdprTitleBirthNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Consent to the processing of personal data.
        /// </summary>
        internal static string GdprTitleButtonAgreement {
            get {
                return ResourceManager.GetString("GdprTitleButtonAgreement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Granted consent to the processing of personal data.
        /// </summary>
        internal static string GdprTitleButtonAgreementApprov {
            get {
                return ResourceManager.GetString("GdprTitleButtonAgreementApprov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details of the processing of personal data.
        /// </summary>
        internal static string GdprTitleButtonDetail {
            get {
                return ResourceManager.GetString("GdprTitleButtonDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cards of meal recipients.
        /// </summary>
        internal static string GdprTitleCards {
            get {
                return ResourceManager.GetString("GdprTitleCards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact information.
        /// </summary>
        internal static string GdprTitleContactInfo {
            get {
                return ResourceManager.GetString("GdprTitleContactInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Degree after name.
        /// </summary>
        internal static string GdprTitleDefreeAfterName {
            get {
                return ResourceManager.GetString("GdprTitleDefreeAfterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string GdprTitleDegree {
            get {
                return ResourceManager.GetString("GdprTitleDegree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Protection Officer .
        /// </summary>
        internal static string GdprTitleDPO {
            get {
                return ResourceManager.GetString("GdprTitleDPO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email:.
        /// </summary>
        internal static string GdprTitleEmail {
            get {
                return ResourceManager.GetString("GdprTitleEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First and last name.
        /// </summary>
        internal static string GdprTitleFirstLastName {
            get {
                return ResourceManager.GetString("GdprTitleFirstLastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Identification.
        /// </summary>
        internal static string GdprTitleIdentificationData {
            get {
                return ResourceManager.GetString("GdprTitleIdentificationData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List of information offered.
        /// </summary>
        internal static string GdprTitleListOfInformation {
            get {
                return ResourceManager.GetString("GdprTitleListOfInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login name.
        /// </summary>
        internal static string GdprTitleLoginName {
            get {
                return ResourceManager.GetString("GdprTitleLoginName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dealer for the protection of personal data.
        /// </summary>
        internal static string GdprTitlePersonalDataManager {
            get {
                return ResourceManager.GetString("GdprTitlePersonalDataManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal Data Processor.
        /// </summary>
        internal static string GdprTitlePersonalDataProcessor {
            get {
                return ResourceManager.GetString("GdprTitlePersonalDataProcessor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processed personal information.
        /// </summary>
        internal static string GdprTitlePersonalInformation {
            get {
                return ResourceManager.GetString("GdprTitlePersonalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Personal identification number .
        /// </summary>
        internal static string GdprTitlePersonalNumber {
            get {
                return ResourceManager.GetString("GdprTitlePersonalNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone.
        /// </summary>
        internal static string GdprTitlePhone {
            get {
                return ResourceManager.GetString("GdprTitlePhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purpose of processing personal information.
        /// </summary>
        internal static string GdprTitlePurposePersonalInformation {
            get {
                return ResourceManager.GetString("GdprTitlePurposePersonalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rights of the subject.
        /// </summary>
        internal static string GdprTitleRightDataSubject {
            get {
                return ResourceManager.GetString("GdprTitleRightDataSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deadline for processing personal information.
        /// </summary>
        internal static string GdprTitleTimeProcessing {
            get {
                return ResourceManager.GetString("GdprTitleTimeProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deadline for providing personal information.
        /// </summary>
        internal static string GdprTitleTimeProcessingInfo {
            get {
                return ResourceManager.GetString("GdprTitleTimeProcessingInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable symbol.
        /// </summary>
        internal static string GdprTitleVariableSymbol {
            get {
                return ResourceManager.GetString("GdprTitleVariableSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDPR.
        /// </summary>
        internal static string GdprUpper {
            get {
                return ResourceManager.GetString("GdprUpper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History.
        /// </summary>
        internal static string History {
            get {
                return ResourceManager.GetString("History", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stroke history.
        /// </summary>
        internal static string HistoryInfo {
            get {
                return ResourceManager.GetString("HistoryInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LOGIN:.
        /// </summary>
        internal static string HowLogin {
            get {
                return ResourceManager.GetString("HowLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Picture.
        /// </summary>
        internal static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In auction.
        /// </summary>
        internal static string InExchange {
            get {
                return ResourceManager.GetString("InExchange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The app was not found in the calendar. Please, make sure that the calendar contains information about the {0} app..
        /// </summary>
        internal static string InstalationNotFoundException {
            get {
                return ResourceManager.GetString("InstalationNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kind of meal.
        /// </summary>
        internal static string KindMeal {
            get {
                return ResourceManager.GetString("KindMeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move kind.
        /// </summary>
        internal static string KindMove {
            get {
                return ResourceManager.GetString("KindMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The configuration was saved.
        /// </summary>
        internal static string KonfigurationSucces {
            get {
                return ResourceManager.GetString("KonfigurationSucces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The configuration could not be saved.
        /// </summary>
        internal static string KonfigurationUnsucces {
            get {
                return ResourceManager.GetString("KonfigurationUnsucces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wait. It&apos;s being loaded.
        /// </summary>
        internal static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading menu.
        /// </summary>
        internal static string LoadMenu {
            get {
                return ResourceManager.GetString("LoadMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading operator.
        /// </summary>
        internal static string LoadOperator {
            get {
                return ResourceManager.GetString("LoadOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading order.
        /// </summary>
        internal static string LoadOrder {
            get {
                return ResourceManager.GetString("LoadOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading photo.
        /// </summary>
        internal static string LoadPhoto {
            get {
                return ResourceManager.GetString("LoadPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading operators.
        /// </summary>
        internal static string LoadProviders {
            get {
                return ResourceManager.GetString("LoadProviders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading rating.
        /// </summary>
        internal static string LoadRating {
            get {
                return ResourceManager.GetString("LoadRating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        internal static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable symbol:.
        /// </summary>
        internal static string LoginManage {
            get {
                return ResourceManager.GetString("LoginManage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meal kind: {0}
        ///Quantity: {1}
        ///Actual state: {2}
        ///Date: {3}.
        /// </summary>
        internal static string LoginMessage {
            get {
                return ResourceManager.GetString("LoginMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        internal static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meal.
        /// </summary>
        internal static string Meal {
            get {
                return ResourceManager.GetString("Meal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meal photos.
        /// </summary>
        internal static string MealPhoto {
            get {
                return ResourceManager.GetString("MealPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menu.
        /// </summary>
        internal static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detail.
        /// </summary>
        internal static string MenuDetail {
            get {
                return ResourceManager.GetString("MenuDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menu loading.
        /// </summary>
        internal static string MenuDetailLoad {
            get {
                return ResourceManager.GetString("MenuDetailLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to e-Jídelna.
        /// </summary>
        internal static string MobilKreditName {
            get {
                return ResourceManager.GetString("MobilKreditName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to electronic catering system.
        /// </summary>
        internal static string MobilKreditNameFull {
            get {
                return ResourceManager.GetString("MobilKreditNameFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        internal static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No access to date.
        /// </summary>
        internal static string NoAccessToThisDate {
            get {
                return ResourceManager.GetString("NoAccessToThisDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NO E-MAIL ACCOUNT!.
        /// </summary>
        internal static string NoEmailAccount {
            get {
                return ResourceManager.GetString("NoEmailAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No evident list.
        /// </summary>
        internal static string NoEvidentList {
            get {
                return ResourceManager.GetString("NoEvidentList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ther is a problem necting to the internet. Please make sure that the Internet connection is reliable and then repeat the me action..
        /// </summary>
        internal static string NoInternetConnection {
            get {
                return ResourceManager.GetString("NoInternetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sorry, we could found any item to the list..
        /// </summary>
        internal static string NoItems {
            get {
                return ResourceManager.GetString("NoItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No rating.
        /// </summary>
        internal static string NoRating {
            get {
                return ResourceManager.GetString("NoRating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual state {0} on the {1} Please update to state {2}.
        /// </summary>
        internal static string NotActualize {
            get {
                return ResourceManager.GetString("NotActualize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        internal static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menu not found.
        /// </summary>
        internal static string NotFoundMenu {
            get {
                return ResourceManager.GetString("NotFoundMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Card not validate.
        /// </summary>
        internal static string NoValidateCardYet {
            get {
                return ResourceManager.GetString("NoValidateCardYet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of document.
        /// </summary>
        internal static string NumberOfDocument {
            get {
                return ResourceManager.GetString("NumberOfDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The request was cancelled due to the configured HttpClient.Timeout of {0} seconds elapsing..
        /// </summary>
        internal static string OperationCanceledDueToTimeoutMessage {
            get {
                return ResourceManager.GetString("OperationCanceledDueToTimeoutMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The operation was cancelled. .
        /// </summary>
        internal static string OperationCanceledMessage {
            get {
                return ResourceManager.GetString("OperationCanceledMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation not found.
        /// </summary>
        internal static string OperationNotFound {
            get {
                return ResourceManager.GetString("OperationNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operator error.
        /// </summary>
        internal static string OperatorError {
            get {
                return ResourceManager.GetString("OperatorError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meal order.
        /// </summary>
        internal static string Order {
            get {
                return ResourceManager.GetString("Order", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sent to exchange.
        /// </summary>
        internal static string OrderAddToAuction {
            get {
                return ResourceManager.GetString("OrderAddToAuction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order canceled.
        /// </summary>
        internal static string OrderCanceled {
            get {
                return ResourceManager.GetString("OrderCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The order could not be sent to the auction.
        /// </summary>
        internal static string OrderCanNotAddToAuction {
            get {
                return ResourceManager.GetString("OrderCanNotAddToAuction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancellation of orders after the food has been prepared is no longer possible. .
        /// </summary>
        internal static string OrderCanNotCancel {
            get {
                return ResourceManager.GetString("OrderCanNotCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The order was successfully returned from the auction.
        /// </summary>
        internal static string OrderCanNotRemoveFromAuction {
            get {
                return ResourceManager.GetString("OrderCanNotRemoveFromAuction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order from auction.
        /// </summary>
        internal static string OrderFromAuction {
            get {
                return ResourceManager.GetString("OrderFromAuction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order information.
        /// </summary>
        internal static string OrderInfo {
            get {
                return ResourceManager.GetString("OrderInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order menu.
        /// </summary>
        internal static string OrderMeal {
            get {
                return ResourceManager.GetString("OrderMeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order menu {0} for date {1}.
        /// </summary>
        internal static string OrderMessage {
            get {
                return ResourceManager.GetString("OrderMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orders for date.
        /// </summary>
        internal static string Orders {
            get {
                return ResourceManager.GetString("Orders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other operator.
        /// </summary>
        internal static string OtherProvider {
            get {
                return ResourceManager.GetString("OtherProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Photo.
        /// </summary>
        internal static string Photo {
            get {
                return ResourceManager.GetString("Photo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place execution.
        /// </summary>
        internal static string PlaceExecution {
            get {
                return ResourceManager.GetString("PlaceExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact the catering facility.
        /// </summary>
        internal static string PleaseContactProvieder {
            get {
                return ResourceManager.GetString("PleaseContactProvieder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Price.
        /// </summary>
        internal static string Price {
            get {
                return ResourceManager.GetString("Price", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Price in CZK.
        /// </summary>
        internal static string PriceIn {
            get {
                return ResourceManager.GetString("PriceIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Price.
        /// </summary>
        internal static string PriceNotSubsid {
            get {
                return ResourceManager.GetString("PriceNotSubsid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non-subsidized price.
        /// </summary>
        internal static string PriceNotSubsidFull {
            get {
                return ResourceManager.GetString("PriceNotSubsidFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Price.
        /// </summary>
        internal static string PriceSubsid {
            get {
                return ResourceManager.GetString("PriceSubsid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subsidized price.
        /// </summary>
        internal static string PriceSubsidFull {
            get {
                return ResourceManager.GetString("PriceSubsidFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catering.
        /// </summary>
        internal static string Provider {
            get {
                return ResourceManager.GetString("Provider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provider.
        /// </summary>
        internal static string ProviderName {
            get {
                return ResourceManager.GetString("ProviderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catering facility.
        /// </summary>
        internal static string Providers {
            get {
                return ResourceManager.GetString("Providers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Range.
        /// </summary>
        internal static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rating.
        /// </summary>
        internal static string Rating {
            get {
                return ResourceManager.GetString("Rating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rating sent.
        /// </summary>
        internal static string RatingSent {
            get {
                return ResourceManager.GetString("RatingSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thank you for your rating.
        /// </summary>
        internal static string RatingThanks {
            get {
                return ResourceManager.GetString("RatingThanks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Receipt.
        /// </summary>
        internal static string Receipt {
            get {
                return ResourceManager.GetString("Receipt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Receipts.
        /// </summary>
        internal static string Receipts {
            get {
                return ResourceManager.GetString("Receipts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remaining amount.
        /// </summary>
        internal static string ReceivableAmountRemaining {
            get {
                return ResourceManager.GetString("ReceivableAmountRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total amount.
        /// </summary>
        internal static string ReceivableAmountTotal {
            get {
                return ResourceManager.GetString("ReceivableAmountTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Created from.
        /// </summary>
        internal static string ReceivableCreater {
            get {
                return ResourceManager.GetString("ReceivableCreater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date creation.
        /// </summary>
        internal static string ReceivableDateCreated {
            get {
                return ResourceManager.GetString("ReceivableDateCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Due date.
        /// </summary>
        internal static string ReceivableDateDue {
            get {
                return ResourceManager.GetString("ReceivableDateDue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string ReceivableDescription {
            get {
                return ResourceManager.GetString("ReceivableDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DUZP.
        /// </summary>
        internal static string ReceivableDuzp {
            get {
                return ResourceManager.GetString("ReceivableDuzp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invitation number.
        /// </summary>
        internal static string ReceivableNumber {
            get {
                return ResourceManager.GetString("ReceivableNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outstanding.
        /// </summary>
        internal static string Receivables {
            get {
                return ResourceManager.GetString("Receivables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Charge an account.
        /// </summary>
        internal static string RechargeAccount {
            get {
                return ResourceManager.GetString("RechargeAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        internal static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remaining portions.
        /// </summary>
        internal static string RemainingPortions {
            get {
                return ResourceManager.GetString("RemainingPortions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remember login.
        /// </summary>
        internal static string RememberLogin {
            get {
                return ResourceManager.GetString("RememberLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report bug.
        /// </summary>
        internal static string ReportBug {
            get {
                return ResourceManager.GetString("ReportBug", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bug report.
        /// </summary>
        internal static string ReportBugTitle {
            get {
                return ResourceManager.GetString("ReportBugTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart.
        /// </summary>
        internal static string Restart {
            get {
                return ResourceManager.GetString("Restart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order for the changes to take effect, you need to restart the app.
        ///Restart the app and then log back in..
        /// </summary>
        internal static string RestartApp {
            get {
                return ResourceManager.GetString("RestartApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User is saved.
        /// </summary>
        internal static string SameUser {
            get {
                return ResourceManager.GetString("SameUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save calendar not found. .
        /// </summary>
        internal static string SavedCalendatNotFound {
            get {
                return ResourceManager.GetString("SavedCalendatNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the desired language.
        /// </summary>
        internal static string SelectLanguage {
            get {
                return ResourceManager.GetString("SelectLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the desired option.
        /// </summary>
        internal static string SelectOption {
            get {
                return ResourceManager.GetString("SelectOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select user to transfer.
        /// </summary>
        internal static string SelectUser {
            get {
                return ResourceManager.GetString("SelectUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rate now.
        /// </summary>
        internal static string SendRating {
            get {
                return ResourceManager.GetString("SendRating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization.
        /// </summary>
        internal static string ServerActualize {
            get {
                return ResourceManager.GetString("ServerActualize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server is not updated to the version with support for switching the cooking location..
        /// </summary>
        internal static string ServerIsNotUpdatedException {
            get {
                return ResourceManager.GetString("ServerIsNotUpdatedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while displaying this menu. Please contact the cafeteria manager..
        /// </summary>
        internal static string ServerSideException500 {
            get {
                return ResourceManager.GetString("ServerSideException500", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portion.
        /// </summary>
        internal static string ServingSize {
            get {
                return ResourceManager.GetString("ServingSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serving size.
        /// </summary>
        internal static string ServingSizeFull {
            get {
                return ResourceManager.GetString("ServingSizeFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unfortunately, your session has expired. Please log in again..
        /// </summary>
        internal static string SessionExpired {
            get {
                return ResourceManager.GetString("SessionExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User is not logged in..
        /// </summary>
        internal static string SessionUserNotLoggedIn {
            get {
                return ResourceManager.GetString("SessionUserNotLoggedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select rating.
        /// </summary>
        internal static string SetRating {
            get {
                return ResourceManager.GetString("SetRating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting.
        /// </summary>
        internal static string Setting {
            get {
                return ResourceManager.GetString("Setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show image.
        /// </summary>
        internal static string ShowImage {
            get {
                return ResourceManager.GetString("ShowImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display meal photos..
        /// </summary>
        internal static string ShowImageExp {
            get {
                return ResourceManager.GetString("ShowImageExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show messages after startup.
        /// </summary>
        internal static string ShowMessagesAfterStartup {
            get {
                return ResourceManager.GetString("ShowMessagesAfterStartup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Messages from the canteen.
        /// </summary>
        internal static string ShowMessagesAfterStartupExp {
            get {
                return ResourceManager.GetString("ShowMessagesAfterStartupExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show ordered.
        /// </summary>
        internal static string ShowOrdered {
            get {
                return ResourceManager.GetString("ShowOrdered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display only ordered menus.
        /// </summary>
        internal static string ShowOrderedExp {
            get {
                return ResourceManager.GetString("ShowOrderedExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not a single unread message..
        /// </summary>
        internal static string SmsBtnUnread {
            get {
                return ResourceManager.GetString("SmsBtnUnread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The email was read by the recipient.
        /// </summary>
        internal static string SmsReaded {
            get {
                return ResourceManager.GetString("SmsReaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An email was delivered to the recipient&apos;s mailbox.
        /// </summary>
        internal static string SmsReceived {
            get {
                return ResourceManager.GetString("SmsReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message received.
        /// </summary>
        internal static string SmsSender {
            get {
                return ResourceManager.GetString("SmsSender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message from catering.
        /// </summary>
        internal static string SmsTitle {
            get {
                return ResourceManager.GetString("SmsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Messages from catering.
        /// </summary>
        internal static string SmsTxt {
            get {
                return ResourceManager.GetString("SmsTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server communication is not secure. It&apos;s a good idea to reinstall.
        /// </summary>
        internal static string SSLBypassException {
            get {
                return ResourceManager.GetString("SSLBypassException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully completed.
        /// </summary>
        internal static string SuccessOperation {
            get {
                return ResourceManager.GetString("SuccessOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete from auction.
        /// </summary>
        internal static string TakeFromExchange {
            get {
                return ResourceManager.GetString("TakeFromExchange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When logging in, an action was taken which aborted a lengthy operation. Probably slow Internet connection..
        /// </summary>
        internal static string TaskCanceledText {
            get {
                return ResourceManager.GetString("TaskCanceledText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notice.
        /// </summary>
        internal static string TaskCanceledTitle {
            get {
                return ResourceManager.GetString("TaskCanceledTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time execution.
        /// </summary>
        internal static string TimeExecution {
            get {
                return ResourceManager.GetString("TimeExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout.
        /// </summary>
        internal static string TimeoutMessage {
            get {
                return ResourceManager.GetString("TimeoutMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        internal static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account transactions.
        /// </summary>
        internal static string Transaction {
            get {
                return ResourceManager.GetString("Transaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        internal static string TryLogin {
            get {
                return ResourceManager.GetString("TryLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unload providers.
        /// </summary>
        internal static string UnloadProviders {
            get {
                return ResourceManager.GetString("UnloadProviders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        internal static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User information.
        /// </summary>
        internal static string UserInfo {
            get {
                return ResourceManager.GetString("UserInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voucher count:.
        /// </summary>
        internal static string VoucherCountTitle {
            get {
                return ResourceManager.GetString("VoucherCountTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WebException timeout.
        /// </summary>
        internal static string WebExceptionTimeout {
            get {
                return ResourceManager.GetString("WebExceptionTimeout", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
