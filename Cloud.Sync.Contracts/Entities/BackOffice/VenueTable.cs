/*
 * Holds one venue's settings as a flat set of public auto-properties keyed by VenueID. It
 * implements ICloudEntity, so it can be passed wherever that interface is expected. Nothing here
 * computes, validates or links values, so callers may set and read members in any order. With
 * nullable annotations disabled, every string and byte[] member may hold null without compiler
 * warnings. Only the value types declared with ? can record a missing value; every other number,
 * bool or DateTime falls back to its type's default (0, false, DateTime.MinValue) when never
 * assigned.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class VenueTable : ICloudEntity
{
    /// <summary>
    /// [Key] from DataAnnotations marks VenueID as the entity key for frameworks that read that
    /// attribute; as a short it spans -32768 to 32767.
    /// </summary>
    [Key]
    public short VenueID { get; set; }

    public string V_Description { get; set; }

    public short V_Type { get; set; }

    /// <summary>
    /// Declared int rather than bool, here and in V_UseHOCost, so any integer can be stored; this
    /// type does not restrict them to 0 and 1.
    /// </summary>
    public int V_UseHOPrice { get; set; }

    public int V_UseHOCost { get; set; }

    /// <summary>
    /// DateTime? lets a row leave this unset as null, unlike LastEOD, LastFTPCheck and the other
    /// plain DateTime members, which read DateTime.MinValue when never assigned.
    /// </summary>
    public DateTime? V_NextUpdate { get; set; }

    /// <summary>
    /// decimal? keeps base-10 precision, and null and 0 are distinct states, so readers must handle
    /// null before taking .Value, which throws on an empty nullable.
    /// </summary>
    public decimal? V_ExchangeRate { get; set; }

    public bool V_DeleteCategories { get; set; }

    public bool V_AutoAdd { get; set; }

    public bool V_AutoSort { get; set; }

    public short V_UpdateType { get; set; }

    public string V_UpdateAddress { get; set; }

    public bool V_ImmediateUpdate { get; set; }

    public bool V_FullUpdate { get; set; }

    public short V_UpdateInterval { get; set; }

    /// <summary>
    /// Times here and in V_DownloadTime are plain strings; this type parses and enforces no format.
    /// </summary>
    public string V_UpdateTime { get; set; }

    public short V_UpdateDay { get; set; }

    public short V_UpdateMonthDay { get; set; }

    public short V_DownloadInterval { get; set; }

    public string V_DownloadTime { get; set; }

    public short V_DownloadDay { get; set; }

    public short V_DownloadMonthDay { get; set; }

    public string FTP_InboxFolder { get; set; }

    public string FTP_OutboxFolder { get; set; }

    public string FTP_SentItemsFolder { get; set; }

    public string FTP_ServerConfigFile { get; set; }

    public string FTP_RemoteStoreFolder { get; set; }

    public string FTP_RemoteHOFolder { get; set; }

    public string FTP_SendFileFolder { get; set; }

    public string FTP_AttachmentsFolder { get; set; }

    /// <summary>
    /// int? unlike the short V_TCPPort and V_TCPPort2, so this one can be null when no port is
    /// stored.
    /// </summary>
    public int? FTP_Port { get; set; }

    public string TaskConnectName { get; set; }

    /// <summary>
    /// bool? gives three states (true, false, null), as does SendActiveOnly below, while plain
    /// bools such as V_AutoAdd default to false.
    /// </summary>
    public bool? SendPLUNotes { get; set; }

    public string SpecialPrefix { get; set; }

    /// <summary>
    /// double? holds binary floating point, so decimal fractions may not be stored exactly, unlike
    /// the decimal? V_ExchangeRate.
    /// </summary>
    public double? RedemptionFormula { get; set; }

    public short? SendMembers { get; set; }

    public short? SendActiveDays { get; set; }

    public bool? SendActiveOnly { get; set; }

    public short? NoOfDaysGrace { get; set; }

    public short? POSMemberDisplay { get; set; }

    public string CardMask { get; set; }

    /// <summary>
    /// V_PriceLevel1 to V_PriceLevel10 are non-nullable shorts, so each always holds a number, 0 if
    /// never set.
    /// </summary>
    public short V_PriceLevel1 { get; set; }

    public short V_PriceLevel2 { get; set; }

    public short V_PriceLevel3 { get; set; }

    public short V_PriceLevel4 { get; set; }

    public short V_PriceLevel5 { get; set; }

    public short V_PriceLevel6 { get; set; }

    public short V_PriceLevel7 { get; set; }

    public short V_PriceLevel8 { get; set; }

    public short V_PriceLevel9 { get; set; }

    public short V_PriceLevel10 { get; set; }

    /// <summary>
    /// V_PriceLevel11 to V_PriceLevel50 are short?, so these forty can be null; for example a row
    /// using only ten levels can leave 11 to 50 null while any unused level among 1 to 10 reads 0.
    /// </summary>
    public short? V_PriceLevel11 { get; set; }

    public short? V_PriceLevel12 { get; set; }

    public short? V_PriceLevel13 { get; set; }

    public short? V_PriceLevel14 { get; set; }

    public short? V_PriceLevel15 { get; set; }

    public short? V_PriceLevel16 { get; set; }

    public short? V_PriceLevel17 { get; set; }

    public short? V_PriceLevel18 { get; set; }

    public short? V_PriceLevel19 { get; set; }

    public short? V_PriceLevel20 { get; set; }

    public short? V_PriceLevel21 { get; set; }

    public short? V_PriceLevel22 { get; set; }

    public short? V_PriceLevel23 { get; set; }

    public short? V_PriceLevel24 { get; set; }

    public short? V_PriceLevel25 { get; set; }

    public short? V_PriceLevel26 { get; set; }

    public short? V_PriceLevel27 { get; set; }

    public short? V_PriceLevel28 { get; set; }

    public short? V_PriceLevel29 { get; set; }

    public short? V_PriceLevel30 { get; set; }

    public short? V_PriceLevel31 { get; set; }

    public short? V_PriceLevel32 { get; set; }

    public short? V_PriceLevel33 { get; set; }

    public short? V_PriceLevel34 { get; set; }

    public short? V_PriceLevel35 { get; set; }

    public short? V_PriceLevel36 { get; set; }

    public short? V_PriceLevel37 { get; set; }

    public short? V_PriceLevel38 { get; set; }

    public short? V_PriceLevel39 { get; set; }

    public short? V_PriceLevel40 { get; set; }

    public short? V_PriceLevel41 { get; set; }

    public short? V_PriceLevel42 { get; set; }

    public short? V_PriceLevel43 { get; set; }

    public short? V_PriceLevel44 { get; set; }

    public short? V_PriceLevel45 { get; set; }

    public short? V_PriceLevel46 { get; set; }

    public short? V_PriceLevel47 { get; set; }

    public short? V_PriceLevel48 { get; set; }

    public short? V_PriceLevel49 { get; set; }

    public short? V_PriceLevel50 { get; set; }

    public short ECMRemoteCommsLink { get; set; }

    /// <summary>
    /// Non-nullable Guid kept alongside the short key; nothing in this type generates or checks it.
    /// </summary>
    public Guid rowguid { get; set; }

    public short V_TCPPort { get; set; }

    public short V_TCPPort2 { get; set; }

    public string V_TCPHost { get; set; }

    public string IPCGroup { get; set; }

    public int GL_Division { get; set; }

    public short IndividualLocCosts { get; set; }

    public string TAXPrefix { get; set; }

    public string EndOfDay { get; set; }

    public DateTime LastEOD { get; set; }

    public short OrderState { get; set; }

    public string StatusFlags { get; set; }

    public bool ExternalLoyaltyPoints { get; set; }

    public string AJLEXTENSION { get; set; }

    public string TradingName { get; set; }

    public string ABN { get; set; }

    public string Address1 { get; set; }

    public string Address2 { get; set; }

    public string Address3 { get; set; }

    public string Phone { get; set; }

    public string Fax { get; set; }

    public string eMailAddress { get; set; }

    public short SalesPriority { get; set; }

    public string FTPCheckTimes { get; set; }

    public DateTime LastFTPCheck { get; set; }

    public DateTime LastChanged { get; set; }

    public string FTP_SERVER { get; set; }

    public string FTP_USER { get; set; }

    public string FTP_PASSWORD { get; set; }

    public string StoreMessage { get; set; }

    public DateTime LastCommsUpdate { get; set; }

    /// <summary>
    /// Separate flag; nothing in this type ties its value to whether V_PriceLevel11 to
    /// V_PriceLevel50 hold values.
    /// </summary>
    public bool TenPriceLevels { get; set; }

    public short PromoGroup { get; set; }

    public bool FTP_IsPassive { get; set; }

    public string BankDetails { get; set; }

    public DateTime LastHistCon { get; set; }

    public bool ProcessCashOff { get; set; }

    public string CostingMethod { get; set; }

    public short FTP_SendFileType { get; set; }

    public string StatementComments { get; set; }

    public string ScanDataPrefix { get; set; }

    public short FOHPoints { get; set; }

    public string McID { get; set; }

    public bool McProxy { get; set; }

    public string McProxyName { get; set; }

    public short McProxyPort { get; set; }

    public string McPassword { get; set; }

    public bool McSendHeader { get; set; }

    public bool McRetailer { get; set; }

    public bool BPAY_Visible { get; set; }

    public bool BPAY_GlobalDefault { get; set; }

    public string BPAY_BillerCode { get; set; }

    public bool BPAY_AlternateID { get; set; }

    public string State { get; set; }

    public string PostCode { get; set; }

    /// <summary>
    /// Raw bytes with no length limit declared in this type.
    /// </summary>
    public byte[] ReportGraphic { get; set; }

    public short ClerkSecurityOverride { get; set; }

    public string eMailMessage { get; set; }

    /// <summary>
    /// Tax1 to Tax4 are each short?, so any of them can be null independently of the others.
    /// </summary>
    public short? Tax1 { get; set; }

    public short? Tax2 { get; set; }

    public short? Tax3 { get; set; }

    public short? Tax4 { get; set; }

    public string PropertyId { get; set; }

    public short PillarID { get; set; }

    public string ResellerName { get; set; }

    public string ResellerPhone { get; set; }

    public string ResellerEmail { get; set; }

    public string ResellerWebsite { get; set; }

    public int AccountFeeTerminal { get; set; }

    public int AccountFeeProduct { get; set; }

    public int AccountFeeClerk { get; set; }

    public string DataExportPath { get; set; }

    public short TimezoneID { get; set; }

    public string ADeptID { get; set; }

    public short MembersPromoGroup { get; set; }

    public string SalesOrganisation { get; set; }

    public bool ExcludeBanned { get; set; }

    public int QantumCampaign { get; set; }

    public string eBetClubId { get; set; }

    public short eBetCardLength { get; set; }

    public bool DonationPrompt { get; set; }

    /// <summary>
    /// Plain int, while GiftAidDonationPLU below is int?, so this one reads 0 when unset rather
    /// than null.
    /// </summary>
    public int DonationPLU { get; set; }

    public string DonationMessage { get; set; }

    public bool DonationDisplayCFD { get; set; }

    public short DonationRounding { get; set; }

    /// <summary>
    /// The flag is a plain bool, but the GiftAid ids that follow are nullable and nothing in this
    /// type requires them to be set when it is true.
    /// </summary>
    public bool GiftAidEnabled { get; set; }

    public short? GiftAidLinkedMemberTypeId { get; set; }

    public short? GiftAidExcludeMemberTypeId { get; set; }

    public int? GiftAidFamilyId { get; set; }

    public int? GiftAidDonationPLU { get; set; }
}
