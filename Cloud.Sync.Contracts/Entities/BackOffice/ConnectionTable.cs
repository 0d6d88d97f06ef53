/*
 * Holds one connection row as plain auto-properties keyed by ID through [Key], and implements
 * ICloudEntity. TerminalID and VenueID are ordinary ints and are not part of the key. The
 * non-nullable DateTime fields LastSale, LastUpdate, LastUpdateBuilt and LastFuelUpdate hold
 * DateTime.MinValue when unset.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ConnectionTable: ICloudEntity
{
    [Key]
    public int ID { get; set; }
    public int TerminalID { get; set; }
    public int LocationNumber { get; set; }
    public string TerminalName { get; set; }
    public string IPAddress { get; set; }
    public short Status { get; set; }
    public int TCPIndex { get; set; }
    public string? UniqueID { get; set; }
    public string? Location_Description { get; set; }
    public int VenueID { get; set; }
    public bool LyfeStyleTerminal { get; set; }
    public string? TouchVersion { get; set; }
    public string? LyfeStyleGroup { get; set; }
    public DateTime LastSale { get; set; }
    public DateTime LastUpdate { get; set; }
    public short TerminalType { get; set; }
    public DateTime LastUpdateBuilt { get; set; }
    public int OutBoxCount { get; set; }
    public int KeyboardID { get; set; }
    public int LockedTime { get; set; }
    public string? LockedMessage { get; set; }
    public int LastUpdateState { get; set; }
    public string? TeamViewerID { get; set; }
    public DateTime LastFuelUpdate { get; set; }
    public int FuelUpdateStatus { get; set; }
    public string? RefreshNumber { get; set; }
    public int ConnectionVersion { get; set; }
    public string? HardwareID { get; set; }
    /// <summary>
    /// Nullable, so a terminal may have no profile id.
    /// </summary>
    public int? TerminalProfileId { get; set; }

}
