/*
 * Describes one line of a recorded sale as a flat set of columns covering product, price,
 * quantity, tax, printing, loyalty, campaign and kitchen values. It implements ICloudEntity, so it
 * can travel as the Entity of a Payload change. Its DetailGUID and TransactionGUID have the same
 * types as the DetailGUID and TransactionGUID columns in EJCampaignItemsTable and
 * EJMixMatchItemsTable. EJHeaderTable also has a TransactionGUID, along with a long TransactionID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class EJDetailTable : ICloudEntity
{
    /// <summary>
    /// DetailID is only a plain column, because the key is DetailGUID further down. Two rows with
    /// the same DetailID are therefore still distinct entities.
    /// </summary>
    public long DetailID { get; set; }
    /// <summary>
    /// TransactionID is a long, the same type as EJHeaderTable's key, and TransactionGUID further
    /// down mirrors EJHeaderTable.TransactionGUID, so each line carries both kinds of sale
    /// identifier.
    /// </summary>
    public long TransactionID { get; set; }
    public short LineType { get; set; }
    public int PLU_Number { get; set; }
    public string Inventory_Code { get; set; }
    public string Barcode { get; set; }
    public string Description { get; set; }
    public string Display { get; set; }
    public int PriceLevel { get; set; }
    /// <summary>
    /// Qty is a float, so fractional quantities are stored approximately; 0.1, for example, is held
    /// as about 0.100000001. DisplayQty, OriginalQty and ReportQty share this behaviour.
    /// </summary>
    public float Qty { get; set; }
    public decimal Value { get; set; }
    public decimal CostPrice { get; set; }
    /// <summary>
    /// Tax1 to Tax4 are four parallel decimal tax amounts. The OriginalTax, ReportTax and TaxId
    /// groups further down use the same one-to-four numbering.
    /// </summary>
    public decimal Tax1 { get; set; }
    public decimal Tax2 { get; set; }
    public decimal Tax3 { get; set; }
    public decimal Tax4 { get; set; }
    public int FunctionID { get; set; }
    public int MediaID { get; set; }
    /// <summary>
    /// AccountID is a double, so whole numbers stay exact only up to 2^53 (9,007,199,254,740,992).
    /// ChargeID further down has the same limit.
    /// </summary>
    public double AccountID { get; set; }
    public int ClerkNumber { get; set; }
    public decimal ExtValue { get; set; }
    public int LinkedID { get; set; }
    public decimal TaxFree { get; set; }
    public int Category { get; set; }
    public int ProductGroup { get; set; }
    public int MasterGroupNumber { get; set; }
    public int PrintGroupNumber { get; set; }
    public bool Discounted { get; set; }
    public string MMRules { get; set; }
    public int AppliedRule { get; set; }
    public string Settings { get; set; }
    public bool KPPrinted { get; set; }
    public bool Instruction { get; set; }
    public decimal MMOriginalPrice { get; set; }
    public int SeatNumber { get; set; }
    public decimal AppliedMMDiscount { get; set; }
    public bool Scale { get; set; }
    public string SizeDesc { get; set; }
    public short CashDrawer { get; set; }
    public bool AvailableServings { get; set; }
    public short LayoutID { get; set; }
    public float LoyaltyPoints { get; set; }
    public Guid TransactionGUID { get; set; }
    /// <summary>
    /// Only DetailGUID carries [Key], so it alone identifies the row. Two rows both left at the
    /// default Guid.Empty would share one key.
    /// </summary>
    [Key]
    public Guid DetailGUID { get; set; }
    /// <summary>
    /// ParentGUID can hold null, unlike TransactionGUID and DetailGUID, which read Guid.Empty when
    /// never set.
    /// </summary>
    public Guid? ParentGUID { get; set; }
    public int Location_Number { get; set; }
    public int TerminalID { get; set; }
    /// <summary>
    /// TransactionDate is non-nullable and reads DateTime.MinValue if never assigned. PrintTime,
    /// TimeDelayed, DateItemAdded and ThorLinkDateTime behave the same way.
    /// </summary>
    public DateTime TransactionDate { get; set; }
    public string CampaignRules { get; set; }
    /// <summary>
    /// AppliedCampaign and CountedCampaign are nullable, whereas AppliedRule above is a plain int
    /// that reads 0 when unset.
    /// </summary>
    public int? AppliedCampaign { get; set; }
    public int? CountedCampaign { get; set; }
    public int Receipt_Number { get; set; }
    public bool ManualScaleWeight { get; set; }
    public bool ItemSent { get; set; }
    public bool ItemPaid { get; set; }
    public float DisplayQty { get; set; }
    public short PromoRunning { get; set; }
    public decimal OriginalTax1 { get; set; }
    public decimal OriginalTax2 { get; set; }
    public decimal OriginalTax3 { get; set; }
    public decimal OriginalTax4 { get; set; }
    public float OriginalQty { get; set; }
    public bool ItemAdded { get; set; }
    public decimal AbsoluteOriginalPrice { get; set; }
    public decimal ReportPrice { get; set; }
    public decimal ReportTax1 { get; set; }
    public decimal ReportTax2 { get; set; }
    public decimal ReportTax3 { get; set; }
    public decimal ReportTax4 { get; set; }
    public float ReportQty { get; set; }
    public bool ResetPrice { get; set; }
    public decimal CampaignDiscount { get; set; }
    public bool FDPrinted { get; set; }
    public decimal DefaultPrice { get; set; }
    public int ePurseID { get; set; }
    public short ReasonID { get; set; }
    public int DiscountID { get; set; }
    public int SaleDiscountID { get; set; }
    public bool MaxiCashMedia { get; set; }
    public bool MaxiCashApproved { get; set; }
    public bool ORDPrinted { get; set; }
    public DateTime PrintTime { get; set; }
    public DateTime TimeDelayed { get; set; }
    /// <summary>
    /// AlternateDescriptions is a raw byte array and defaults to null, not to an empty array as
    /// EntityChange's byte arrays do.
    /// </summary>
    public byte[] AlternateDescriptions { get; set; }
    public double ChargeID { get; set; }
    public int BonusPoints { get; set; }
    public string VoucherID { get; set; }
    public short PostLinkType { get; set; }
    public string PLUText { get; set; }
    public string FreeProductID { get; set; }
    public int VoucherProduct { get; set; }
    public DateTime DateItemAdded { get; set; }
    public string PossibleVouchers { get; set; }
    public short TouchLink { get; set; }
    public int MinTouchLink { get; set; }
    public int MaxTouchLink { get; set; }
    public string PromptedUpSale { get; set; }
    public string OriginalCardData { get; set; }
    public short LoyaltyTier { get; set; }
    public int RedemptionRatio { get; set; }
    public float LoyaltyMultiplier { get; set; }
    public int SurchargeID { get; set; }
    public decimal SurchargeValue { get; set; }
    public bool KVSPrinted { get; set; }
    public int InterfaceType { get; set; }
    public int InterfaceID { get; set; }
    public string internalID { get; set; }
    public int RaffleID { get; set; }
    public string ExtendedMessage { get; set; }
    public string CategoryDescription { get; set; }
    /// <summary>
    /// MMGUID is nullable and has the same type as EJMixMatchItemsTable.MMGUID. ComboGUID further
    /// down can likewise be null.
    /// </summary>
    public Guid? MMGUID { get; set; }
    public bool CampaignUpdatedLive { get; set; }
    public string FuelTrans { get; set; }
    public int DefaultPriceLevel { get; set; }
    public decimal DefaultPriceLevelValue { get; set; }
    public string VASLink { get; set; }
    public string SearchId { get; set; }
    public int MemberId { get; set; }
    public decimal ExtValueInc { get; set; }
    public string TagId { get; set; }
    public int MemberType { get; set; }
    public int OriginalPLU { get; set; }
    public int ComboRuleId { get; set; }
    public int UpsizeDownsizeCount { get; set; }
    public int FamilyId { get; set; }
    public decimal ItemPrice { get; set; }
    public Guid? ComboGUID { get; set; }
    public decimal ReportAppliedDiscount { get; set; }
    public int CategorySortOrder { get; set; }
    public decimal TaxExempt { get; set; }
    public bool IsGSTExempt { get; set; }
    public int ThorLinkPoints { get; set; }
    public bool ThorLinkPaid { get; set; }
    public DateTime ThorLinkDateTime { get; set; }
    public bool EFTAuthorised { get; set; }
    public bool CDCRestricted { get; set; }
    /// <summary>
    /// AuthorisedClerkId is nullable, unlike ClerkNumber, which always holds an int and reads 0
    /// when unset.
    /// </summary>
    public int? AuthorisedClerkId { get; set; }
    public decimal MediaDiscountValue { get; set; }
    public decimal MediaMMValue { get; set; }
    public decimal StandardDrink { get; set; }
    public string ExternalID { get; set; }
    public string ProductAllergens { get; set; }
    public decimal CookingTime { get; set; }
    public bool PrePrep { get; set; }
    public string Integrator { get; set; }
    /// <summary>
    /// TaxId1 to TaxId4 are short, so each holds values from -32768 to 32767.
    /// </summary>
    public short TaxId1 { get; set; }
    public short TaxId2 { get; set; }
    public short TaxId3 { get; set; }
    public short TaxId4 { get; set; }

}
