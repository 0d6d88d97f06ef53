/*
 * Describes the header of one recorded sale: where and when it happened, who served it, its
 * totals, and its table, member and order details. It implements ICloudEntity, so it can be sent
 * as the Entity of a Payload change. EJDetailTable has TransactionID and TransactionGUID columns
 * of the same types as the ones here.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;

public class EJHeaderTable : ICloudEntity
{
    /// <summary>
    /// The key is the numeric TransactionID rather than TransactionGUID, whereas EJDetailTable is
    /// keyed by a Guid.
    /// </summary>
    [Key]
    public long TransactionID { get; set; }
    public int Location_Number { get; set; }
    public int TerminalID { get; set; }
    public long ReceiptNo { get; set; }
    public DateTime TransactionDate { get; set; }
    public int Clerk_Number { get; set; }
    public int Member_Number { get; set; }
    public string Member_Name { get; set; }
    public short SaleType { get; set; }
    public decimal SaleTotal { get; set; }
    public decimal TaxTotal { get; set; }
    public decimal SaleTotalEx { get; set; }
    public decimal TaxFree { get; set; }
    public decimal Rounding { get; set; }
    public decimal Change { get; set; }
    public int TableNumber { get; set; }
    public short Covers { get; set; }
    public string RemoteOrderID { get; set; }
    public bool SplitBill { get; set; }
    public string TableName { get; set; }
    public bool Printed { get; set; }
    public bool AwaitingTips { get; set; }
    public int AutoNumber { get; set; }
    /// <summary>
    /// PointMultiplier is a float, so multipliers such as 1.1 are held approximately.
    /// </summary>
    public float PointMultiplier { get; set; }
    /// <summary>
    /// TransactionGUID is non-nullable and reads Guid.Empty if never set.
    /// </summary>
    public Guid TransactionGUID { get; set; }
    public short Membership_Type { get; set; }
    public bool SplitBalance { get; set; }
    public short SplitBalanceWays { get; set; }
    public string TerminalName { get; set; }
    public bool CustomerCountOverride { get; set; }
    public short CustomerCount { get; set; }
    public int AdultCovers { get; set; }
    public int ChildCovers { get; set; }
    public string BookingName { get; set; }
    public int FamilyID { get; set; }
    public bool Exported { get; set; }
    public bool TableSplit { get; set; }
    public decimal TableLimit { get; set; }
    public string EftTxnRef { get; set; }
    public short TableLimitType { get; set; }
    public bool TrainingSale { get; set; }
    public short ReasonID { get; set; }
    public string EftTxnRef2 { get; set; }
    public string OrderType { get; set; }
    public decimal AccountBalance { get; set; }
    public int OrderTypeID { get; set; }
    public int ValidationID { get; set; }
    /// <summary>
    /// MemberData is a raw byte array that defaults to null.
    /// </summary>
    public byte[] MemberData { get; set; }
    public bool StopAutoApplySurcharge { get; set; }
    public int LastCallAway { get; set; }
    public short ProcessedBarrelPromotion { get; set; }
    /// <summary>
    /// TableGUID and TyroOrderId below are nullable, so readers must check for null before using
    /// either.
    /// </summary>
    public Guid? TableGUID { get; set; }
    public bool BlockingEnforcedFlag { get; set; }
    public bool CDCActive { get; set; }
    public Guid? TyroOrderId { get; set; }
    public string SuiteId { get; set; }
    public int EventId { get; set; }
    public int EventDetailId { get; set; }
    public string ExternalID { get; set; }
    public string Integrator { get; set; }
    public int SaleTypeID { get; set; }
    /// <summary>
    /// TerminalIdFrom is nullable, while TerminalID above always holds an int.
    /// </summary>
    public int? TerminalIdFrom { get; set; }

}
