/*
 * Gathers the text shared across views: plan names, invoice, quote and task status values, badge
 * keys, labels, hints, error messages and benefit lists. A few static methods turn a
 * PaymentPlanType and a price into display text. Most members are const, but those declared plain
 * static are mutable fields, so code anywhere can reassign them at runtime.
 */
using System.Collections.Generic;
using LanlaRia.Core.Models.Payment;
namespace TalbeTo.Core.Constants
{
    public static class ViewConstants
    {

        /// <summary>
        /// DisplayNameForPaymentPlan returns one of these two labels.
        /// </summary>
        public const string Freemium = "FREEMIUM";
        public const string Premium = "PREMIUM";

        /// <summary>
        /// DOCUMENT BOX TYPES 
        /// </summary>
        public const string Pdf = "Pdf";
        public const string TermsOfService = "TermsOfService";


        /// <summary>
        /// Invoice status values are lowercase, unlike the uppercase discount, payment and quote
        /// values, so a comparison must use the exact casing.
        /// </summary>
        public const string InvoiceDraft = "draft";
        public const string InvoiceSent = "sent";
        public const string InvoicePaid = "paid";

        /// <summary>
        /// The two discount kinds. DiscountCashError and DiscountPercentError below carry the
        /// message text for each kind.
        /// </summary>
        public const string DiscountAmount = "AMOUNT";
        public const string DiscountPercentage = "PERCENTAGE";
        public const string CashPaymentType = "CASH";
        public const string CCPaymentType = "CREDIT CARD";
        public const string ChequePaymentType = "CHEQUE";

        /// <summary>
        /// Badge keys that pair by name with the three invoice status values above.
        /// </summary>
        public const string InvoiceDraftBadge = "invoice_draft_badge";
        public const string InvoiceSentBadge = "invoice_sent_badge";
        public const string InvoicePaidBadge = "invoice_paid_badge";

        /// <summary>
        /// Badge keys for the three payment types, which are cash, cheque and credit card.
        /// </summary>
        public const string InvoicePaidByCashBadge = "paid_cash_badge";
        public const string InvoicePaidByCheckBadge = "paid_check_badge";
        public const string InvoicePaidByCCBadge = "paid_cc_badge";
        public const string ToDoBadge = "todo_badge_01";
        public const string CompleteBadge = "completed_badge_01";

        /// <summary>
        /// Label and button text for the invoice editor.
        /// </summary>
        public const string CreateFor = "Create for";
        public const string AddMessageOnInvoice = "Add a message on your invoice";
        public const string Amount = "AMOUNT";
        public const string Services = "SERVICES";
        public const string Materials = "MATERIALS";
        public const string Discounts = "DISCOUNTS";
        public const string Totals = "TOTAL";
        public const string AddTask = "Add task";
        public const string AddService = "Add service";
        public const string AddMaterial = "Add material";

        public const string SendInvoice = "SEND INVOICE";
        public const string CreateInvoice = "Create Invoice";

        /// <summary>
        /// Validation messages. DiscountPercentError states the rule that a percentage discount may
        /// not exceed 100.
        /// </summary>
        public const string EmptyTaskList = "Please add at least one task";
        public const string CustomerSelectErrorMessage = "Please select a customer";
        public const string DiscountCashError = "Total greater than Discount";
        public const string DiscountPercentError = "Percent cant be greater than 100";
        public const string PreviewInvoice = "Preview Invoice";

        //Quotes
        public const string Received = "RECEIVED";
        /// <summary>
        /// Section labels for quotes. These are not the values of the quote status fields.
        /// </summary>
        public const string Sent = "SENT";
        public const string Accepted = "ACCEPTED";

        /// <summary>
        /// Headings for the three quote sections.
        /// </summary>
        public const string QuotesReceived = "QUOTES RECEIVED";
        public const string QuotesSent = "QUOTES SENT";
        public const string QuotesAccepted = "QUOTES ACCEPTED";

        public const string Quotes = "Quotes";

        /// <summary>
        /// Badge keys for quotes.
        /// </summary>
        public const string QuoteCustomerBadge = "quote_customer_badge";
        public const string QuoteProspectBadge = "quote_prospect_badge";
        public const string QuoteDeclinedBadge = "quote_declined_badge";


        /// <summary>
        /// Quote status values. The received status is "REQUESTED", not the "RECEIVED" label, so
        /// status checks must use these *Status constants. Only Accepted and QuoteAcceptedStatus
        /// share a value.
        /// </summary>
        public const string QuoteReceivedStatus = "REQUESTED";
        public const string QuoteSentStatus = "QUOTED";
        public const string QuoteAcceptedStatus = "ACCEPTED";
        public const string QuoteDeclinedStatus = "DECLINED";
        public const string QuoteDeletedByProStatus = "DELETED_BY_PRO";

        /// <summary>
        /// Button and field text for viewing and editing a quote.
        /// </summary>
        public const string ViewQuote = "View Quote";
        public const string EditQuote = "Edit Quote";
        public const string WorkDescription = "Work description";
        public const string ScheduleAppointment = "Schedule an appointment";
        public const string EstimatedCost = "Estimated cost";
        public const string EstimatedCostHint = "Example: $100 / $18sq/ft / Requires visit";
        public const string WorkDescriptionHint = "Enter work description";
        public const string AddAppointmentTime = "Add appointment time below";

        public const string WorkRequested = "Work requested";
        public const string AskAQuestion = "Ask a question";
        public const string SendQuote = "Send quote";
        public const string ReSendQuote = "Resend quote";
        public const string nineplus = "9+";

        public const string EstimatedCostDescription = "This is a non-binding estimate based on the information that was provided and similar tasks. An in person visit may be required to provide an accurate estimate.";

        /// <summary>
        /// A javascript: URL wrapping a function that runs at once. It hides the first element of
        /// the header, footer and fixedHeader__icon classes, sets a white background on
        /// starter-template, and shifts priv-content up 70px. The statements run in order, and each
        /// one reads index [0], so a class missing from the page throws at that step and stops the
        /// steps after it.
        /// </summary>
        public const string HideUnwantedWebElements = @"javascript:(function() { var head = document.getElementsByClassName('header')[0].style.display='none'; var footer = document.getElementsByClassName('footer')[0].style.display='none'; var hamburger = document.getElementsByClassName('fixedHeader__icon')[0].style.display='none'; var bgColor = document.getElementsByClassName('starter-template')[0].style.backgroundColor = 'white !important'; var privContent = document.getElementsByClassName('priv-content')[0].style.marginTop = '-70px';})()";
        public const string PrivacyPolicyUrl = "http://stage1.web.provider.example/privacy_policy";
        public const string TermsAndServicesUrl = "http://stage1.web.provider.example/terms_conditions";

        public static string DisplayNameForPaymentPlan(PaymentPlanType p)
        {
            // Every value other than FREEMIUM, PREMIUM_YEARLY included, maps to the Premium label.
            return p.Equals(PaymentPlanType.FREEMIUM) ? Freemium : Premium;
        }

        /// <summary>
        /// Image names with a "res:" prefix. These are static fields, not const.
        /// </summary>
        public static string AvatarLoadingUrl = "res:user_avatar_default.png";
        public static string MediaLoadingUrl = "res:default_img_load.png";

        /// <summary>
        /// "F" gives two decimals in the current culture. For example, "$" and 12.5 give "$12.50
        /// per month". Every type other than PREMIUM_YEARLY is described as per month.
        /// </summary>
        public static string GetPaymentPlanDescription(PaymentPlanType p, string currencySymbol, decimal Price)
        {
            return p == PaymentPlanType.PREMIUM_YEARLY ? currencySymbol + Price.ToString("F") + " per year" : currencySymbol + Price.ToString("F") + " per month";
        }

        /// <summary>
        /// Returns one of two fixed sentences, chosen only by whether p is PREMIUM_YEARLY.
        /// </summary>
        public static string GetPaymentPlanDescriptionDetail(PaymentPlanType p, string currencySymbol, decimal Price)
        {
            return p == PaymentPlanType.PREMIUM_YEARLY ? "One time upfront payment per year" : "Monthly recurring plan";
        }

        /// <summary>
        /// Mutable static row heights, both 60.
        /// </summary>
        public static int InvoiceRowHeight = 60;
        public static int TaskRowHeight = 60;

        /// <summary>
        /// Task state values, also mutable statics.
        /// </summary>
        public static string TaskOpen = "OPEN";
        public static string TaskDone = "DONE";
        public static string TaskDeleted = "DELETED";

        /// <summary>
        /// Headings for the three invoice sections.
        /// </summary>
        public static string InvoiceDraftHeading = "DRAFT INVOICES";
        public static string InvoiceSentHeading = "SENT INVOICES";
        public static string InvoicePaidHeading = "PAID INVOICES";


        /// <summary>
        /// A single shared List instance, so any change made through this field is seen by every
        /// reader.
        /// </summary>
        public static List<string> Benifits_Freemium = new List<string>()
    { "Apps for iOS, Android and Web", "No contract, cancel anytime", "Task management",
        "Business profile for your company", "Respond to customer reviews",
        "Customizeable list of service offerings", "Real-time customer chat"};

        /// <summary>
        /// The first entry only names the freemium benefits; the freemium list is not merged into
        /// this one.
        /// </summary>
        public static List<string> Benifits_Premium = new List<string>()
    { "All of FREEMIUM Benefits", "Payments (Credit card, Mobile)", "Invoicing (Email & SMS)",
        "Quotes (Respond to prospect bid. View bid accepted)", "New customer leads", "Photo gallery of company work",
        "Premium member listing and service badge", "Hired by other neighbors endorsements",
        "Premium search placement", "Premium \"try this pro\" ad placements", "Link bank account(s) for fund transfers", "New customer incentive offers",
    "Dispute a customer review", "Hide competing pros in your area from your profile",
    "Customizable notifications", "Email support", "Phone support" };
    }
}
