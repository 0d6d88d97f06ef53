/*
 * Describes one touch table or tab record with its totals, status, clerk, tab and reservation
 * details. Like PosTables, it is keyed by a long TTID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class TouchTables : ICloudEntity
{
    [Key]
    public long TTID { get; set; }
    public int TableNumber { get; set; }
    public short LocationNumber { get; set; }
    public short SaleType { get; set; }
    public decimal Subtotal { get; set; }
    /// <summary>
    /// Status is an int here, wider than the short Status in PosTables.
    /// </summary>
    public int Status { get; set; }
    public int LockedBy { get; set; }
    public bool IsBistro { get; set; }
    public string Called { get; set; }
    public string MergeData { get; set; }
    public bool AutoClose { get; set; }
    public int ReservationID { get; set; }
    public string TableContactNo { get; set; }
    public short TableType { get; set; }
    public int TABLink { get; set; }
    public bool KitchenPrinted { get; set; }
    /// <summary>
    /// TABColour is the only nullable value-type column. The other value columns default to 0,
    /// false or DateTime.MinValue, and the strings default to null.
    /// </summary>
    public int? TABColour { get; set; }
    public int ClerkNumber { get; set; }
    public string ClerkName { get; set; }
    public int ExtSysID { get; set; }
    /// <summary>
    /// CreatedDate and ValidTo further down are non-nullable and read DateTime.MinValue if never
    /// set.
    /// </summary>
    public DateTime CreatedDate { get; set; }
    public string TabRefID { get; set; }
    public string TabToken { get; set; }
    public string ResRefID { get; set; }
    public DateTime ValidTo { get; set; }
    public decimal Subsidy { get; set; }
    public string Pin { get; set; }
    public string TableAllergens { get; set; }

}
