/*
 * Carries global configuration as one wide row keyed by a byte ConfigCounter. It groups running
 * counters such as LastPLUNumber and LastInvoiceNo, email, SMS and report settings, five numbered
 * ePurse slots with parallel name, type, cash and flag columns, From/To ranges, and ERP export
 * settings. Nothing here computes, increments or validates a value; each property is read and
 * written exactly as stored.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class GlobalConfigTable : ICloudEntity
    {
        /// <summary>
        /// A byte key limits ConfigCounter to 0 through 255.
        /// </summary>
        [Key]
        public byte ConfigCounter { get; set; }

        /// <summary>
        /// The Last* counters are plain ints; the class never increments them, so code that issues
        /// a new number has to read, add and write back itself.
        /// </summary>
        public int LastPLUNumber { get; set; }

        public int LastOrderNo { get; set; }

        public int LastInvoiceNo { get; set; }

        /// <summary>
        /// CostVariationWarning is a float while VarianceThreshold is a decimal, so comparing the
        /// two needs a conversion.
        /// </summary>
        public float CostVariationWarning { get; set; }

        public decimal VarianceThreshold { get; set; }

        /// <summary>
        /// Unset string properties are null.
        /// </summary>
        public string SubstituteMember { get; set; }

        public decimal DefaultCreditLimit { get; set; }

        public bool AutoCreateMembers { get; set; }

        public bool MatchAlternateID { get; set; }

        public bool ReuseCardNumbers { get; set; }

        /// <summary>
        /// LocationTable has its own LastMemberNumber column; nothing in either class keeps the two
        /// in step.
        /// </summary>
        public int LastMemberNumber { get; set; }

        public bool RedemptionRemoveSales { get; set; }

        public string LastAlternateID { get; set; }

        public string ReportGraphicPath { get; set; }

        public string CardPhotoPath { get; set; }

        /// <summary>
        /// Seven numbered free-text columns, CustomField1 to CustomField7.
        /// </summary>
        public string CustomField1 { get; set; }

        public string CustomField2 { get; set; }

        public string CustomField3 { get; set; }

        public string CustomField4 { get; set; }

        public string CustomField5 { get; set; }

        public string CustomField6 { get; set; }

        public string CustomField7 { get; set; }

        public string TaxDescription { get; set; }

        /// <summary>
        /// A byte, so values run 0 through 255.
        /// </summary>
        public byte DVR_Type { get; set; }

        /// <summary>
        /// A short, so the largest value it holds is 32767.
        /// </summary>
        public short MaxReportTimeout { get; set; }

        public string EmailSMTPServer { get; set; }

        public string EmailSenderName { get; set; }

        public string EmailSenderAddress { get; set; }

        public bool EmailUsePlainText { get; set; }

        /// <summary>
        /// The version is held as a double here and, separately, as text in VersionString at the
        /// end of the class.
        /// </summary>
        public double DatabaseVersion { get; set; }

        /// <summary>
        /// Four numbered sub-filter strings; LocationTable carries a parallel Filter1 to Filter4,
        /// and LocationFilterTable Select1 to Select4.
        /// </summary>
        public string LocationSubFilter1 { get; set; }

        public string LocationSubFilter2 { get; set; }

        public string LocationSubFilter3 { get; set; }

        public string LocationSubFilter4 { get; set; }

        /// <summary>
        /// StartOfDay is text, while StartOfWeek and StartOfYear are bytes.
        /// </summary>
        public string StartOfDay { get; set; }

        public byte StartOfWeek { get; set; }

        public byte StartOfYear { get; set; }

        public float RoyaltyValue { get; set; }

        public float AdvertisingValue { get; set; }

        public short BarrelDraw { get; set; }

        public short SupInvTTLPrompt { get; set; }

        public string EmailSMTPUsername { get; set; }

        public string EmailSMTPPassword { get; set; }

        /// <summary>
        /// Raw image bytes, null when no graphic is stored; ReportGraphicPath is a separate text
        /// column.
        /// </summary>
        public byte[] ReportGraphic { get; set; }

        public short PromptProductRange { get; set; }

        public string ABNDescription { get; set; }

        public decimal CashOffThreshold { get; set; }

        public bool SendBarcodePLU { get; set; }

        public short DateRangeLimit { get; set; }

        public int LastBOPInvoice { get; set; }

        public int LastQuoteNumber { get; set; }

        /// <summary>
        /// Four numbered GP variance filter strings, GPVarianceFilter1 to GPVarianceFilter4.
        /// </summary>
        public string GPVarianceFilter1 { get; set; }

        public string GPVarianceFilter2 { get; set; }

        public string GPVarianceFilter3 { get; set; }

        public string GPVarianceFilter4 { get; set; }

        public short AgedBalance { get; set; }

        public short LocationFamilies { get; set; }

        public bool BOPSummarisedInvoice { get; set; }

        public float SupplierFreightTaxRate { get; set; }

        /// <summary>
        /// First of five ePurse slots; each slot n also has ePurseNType, ePurseNCash and
        /// ePurseNFlag further down, so changing the number of slots touches all four groups.
        /// </summary>
        public string ePurseName1 { get; set; }

        public string ePurseName2 { get; set; }

        public string ePurseName3 { get; set; }

        public string ePurseName4 { get; set; }

        public string ePurseName5 { get; set; }

        /// <summary>
        /// Paired From/To values; the class does not check that a From value is at most its To
        /// value.
        /// </summary>
        public int FromManagementAcc { get; set; }

        public int ToManagementAcc { get; set; }

        public int FromGiftCertificateAcc { get; set; }

        public int ToGiftCertificateAcc { get; set; }

        /// <summary>
        /// These From/To pairs are shorts, unlike the int account pairs above, so each end tops out
        /// at 32767.
        /// </summary>
        public short From11thFree { get; set; }

        public short To11thFree { get; set; }

        public short FromFreeCard { get; set; }

        public short ToFreeCard { get; set; }

        public short FromVibeClub { get; set; }

        public short ToVibeClub { get; set; }

        public string HttpAddress { get; set; }

        public string HttpVenetianAddress { get; set; }

        public string VenetianAccountName { get; set; }

        public string VenetianAccountPassword { get; set; }

        public string VenetianFormatCode { get; set; }

        public short HostFileSupport { get; set; }

        public string HttpMISAddress { get; set; }

        /// <summary>
        /// EmailSMTPPort is a short, while SendERP_FTPPort further down is held as text.
        /// </summary>
        public short EmailSMTPPort { get; set; }

        public bool EmailSMTPSSL { get; set; }

        public short PointsCalculationMethod { get; set; }

        /// <summary>
        /// Nullable, so null marks no post code PLU, distinct from 0.
        /// </summary>
        public int? PostCodePLU { get; set; }

        public bool CreateMemberChanges { get; set; }

        public string ScanDataVenueID { get; set; }

        public string PrinterCmds { get; set; }

        public short ePurse1Type { get; set; }

        public short ePurse2Type { get; set; }

        public short ePurse3Type { get; set; }

        public short ePurse4Type { get; set; }

        public short ePurse5Type { get; set; }

        public string WebReportsURL { get; set; }

        public short MisVersion { get; set; }

        public short AutoAllocatePayments { get; set; }

        public short UpperCaseProducts { get; set; }

        public bool BPAY_Visible { get; set; }

        public string BPAY_BillerCode { get; set; }

        public bool BPAY_AlternateID { get; set; }

        public short HideBackOfficeInvoicePoints { get; set; }

        public string ReportServerUser { get; set; }

        public string ReportServerPassword { get; set; }

        public string ReportServerDomain { get; set; }

        public bool DoNotSendChanges { get; set; }

        public short ReportVenueID { get; set; }

        /// <summary>
        /// A byte rather than a bool, so it can hold values other than 0 and 1.
        /// </summary>
        public byte PostToClosedPeriod { get; set; }

        public short ePurse1Cash { get; set; }

        public short ePurse2Cash { get; set; }

        public short ePurse3Cash { get; set; }

        public short ePurse4Cash { get; set; }

        public short ePurse5Cash { get; set; }

        public short BirthdayMode { get; set; }

        public bool EnableBanking { get; set; }

        public bool ePurse1Flag { get; set; }

        public bool ePurse2Flag { get; set; }

        public bool ePurse3Flag { get; set; }

        public bool ePurse4Flag { get; set; }

        public bool ePurse5Flag { get; set; }

        public int LastPLUNumberInc { get; set; }

        public string CashOffReasonGroup { get; set; }

        public string Denominations { get; set; }

        public bool SupInvPDPrompt { get; set; }

        public string EmailSMTPMessage { get; set; }

        public bool GlobalCostPrice { get; set; }

        public string ServiceEmailSenderName { get; set; }

        public string ServiceEmailSenderAddress { get; set; }

        public string ServiceEmailTo { get; set; }

        public string ServiceEmailCc { get; set; }

        public string ServiceEmailBcc { get; set; }

        public string ServiceEmailMessage { get; set; }

        public bool ServiceEmailErrors { get; set; }

        public bool ServiceEmailWarnings { get; set; }

        public bool ServiceEmailFailures { get; set; }

        public bool ServiceEmailDevelopers { get; set; }

        /// <summary>
        /// SMSProvider is an int; the four SMSField strings have no fixed meaning inside this
        /// class.
        /// </summary>
        public int SMSProvider { get; set; }

        public string SMSField1 { get; set; }

        public string SMSField2 { get; set; }

        public string SMSField3 { get; set; }

        public string SMSField4 { get; set; }

        public short SMSCountryCode { get; set; }

        public bool SMSLogAllSends { get; set; }

        public int EmailSMTPDelay { get; set; }

        public string SurveySenderNanme { get; set; }

        public string SurveySenderAddress { get; set; }

        public short VisitationPointsMode { get; set; }

        public short GroupCategorySearchField { get; set; }

        public string MISClubID { get; set; }
        /// <summary>
        /// Five numbered decimal columns, ReportSaleValue1 to ReportSaleValue5.
        /// </summary>
        public decimal ReportSaleValue1 { get; set; }

        public decimal ReportSaleValue2 { get; set; }

        public decimal ReportSaleValue3 { get; set; }

        public decimal ReportSaleValue4 { get; set; }

        public decimal ReportSaleValue5 { get; set; }

        public bool LegacyMembership { get; set; }

        public short CashManagementSystem { get; set; }

        public string CashManagementFilePath { get; set; }

        public string SmtpDomain { get; set; }

        public bool BatchReportsUseMidnight { get; set; }

        public int DefaultActiveToDate { get; set; }

        public bool ActiveVisibleLocationsLimit { get; set; }

        public bool BarcodeFromProductCode { get; set; }

        public bool EnableLocationSuppliers { get; set; }

        public short SendERP_Method { get; set; }

        public short SendERP_Type { get; set; }

        public string SendERP_DocumentPath { get; set; }

        public string SendERP_EmailAddress { get; set; }

        public string SendERP_FTPServer { get; set; }

        /// <summary>
        /// The FTP port is a string, so nothing here parses or range-checks it as a number.
        /// </summary>
        public string SendERP_FTPPort { get; set; }

        public bool SendERP_FTPIsPassive { get; set; }

        public string SendERP_FTPUser { get; set; }

        public string SendERP_FTPPassword { get; set; }

        public string SendERP_LocalERPPath { get; set; }

        public string SendERP_RemoteERPPath { get; set; }

        public short MaxImageSizeProduct { get; set; }

        public short MaxImageSizeMember { get; set; }

        public short ServiceEmailLimit { get; set; }

        public string GLCodeMask { get; set; }

        public bool TestingDB { get; set; }

        /// <summary>
        /// Nullable date, null when unset; the non-nullable DateTime columns fall back to
        /// DateTime.MinValue instead.
        /// </summary>
        public DateTime? ReconcileFromFixed { get; set; }

        public bool LogDeadlocks { get; set; }

        public bool DisableConnectionTableTrigger { get; set; }

        public bool ProductCopyPrompt { get; set; }

        public bool LogDataChanges { get; set; }

        /// <summary>
        /// Nullable int, the same type as FamilyTable.FamilyID; null when no family is set.
        /// </summary>
        public int? CDCRestrictedFamilyID { get; set; }

        public short DefaultTimezoneID { get; set; }

        public bool DisableCategoryWebLinks { get; set; }

        public bool SaveLabelsLocally { get; set; }

        public bool DisableTerminalTableTrigger { get; set; }

        public bool ZeroValueBonusStock { get; set; }

        public bool PDTAllClerks { get; set; }

        public bool ProductPointsPay { get; set; }

        /// <summary>
        /// EventFamilyAllItems and EventFamilyPackages are non-nullable ints, so they read 0 when
        /// unset.
        /// </summary>
        public int EventFamilyAllItems { get; set; }

        public int EventFamilyPackages { get; set; }

        public bool EventMandatoryHostIds { get; set; }

        public bool EventSeparateDetailRecords { get; set; }

        public short OrderAwayLocation { get; set; }

        public int BankingCashBook { get; set; }

        /// <summary>
        /// Although named ExportType, this is a bool, so only two states fit.
        /// </summary>
        public bool GL_Transfers_ExportType { get; set; }

        public bool ComboFollowNormalProducts { get; set; }

        public bool OnlySendScheduledPriceLevelChanges { get; set; }

        public bool UseGLCodeMapping { get; set; }

        public bool InventoryTransferCosts { get; set; }

        public bool DiscAuditIncPromoHH { get; set; }

        public string EmailSMTPClientID { get; set; }

        public string EmailSMTPClientSecret { get; set; }

        public string EmailSMTPTenantID { get; set; }

        /// <summary>
        /// Nullable byte, so a row can leave the client type unset.
        /// </summary>
        public byte? EmailSMTPClientType { get; set; }

        /// <summary>
        /// Text form of the version, kept beside the double DatabaseVersion column.
        /// </summary>
        public string VersionString { get; set; }
    }
}
