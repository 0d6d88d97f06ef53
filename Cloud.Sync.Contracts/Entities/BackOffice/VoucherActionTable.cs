/*
 * Links a VoucherID to an action type and action id with a zOrder integer, keyed by
 * VoucherActionID; every member is a non-nullable int.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class VoucherActionTable : ICloudEntity
{
    [Key]
    public int VoucherActionID { get; set; }

    public int VoucherID { get; set; }

    public int ActionType { get; set; }

    public int ActionID { get; set; }

    public int zOrder { get; set; }
}
