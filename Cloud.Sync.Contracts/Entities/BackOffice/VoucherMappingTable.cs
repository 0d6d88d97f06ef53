/*
 * Pairs a MappingString with a VoucherBarcode, an int MappingType and an IsUsed flag that reads
 * false until set, keyed by ID.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class VoucherMappingTable : ICloudEntity
{
    [Key]
    public int ID { get; set; }

    public string MappingString { get; set; }

    public string VoucherBarcode { get; set; }

    public int MappingType { get; set; }

    public bool IsUsed { get; set; }
}
