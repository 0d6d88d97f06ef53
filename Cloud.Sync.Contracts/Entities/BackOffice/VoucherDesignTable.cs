/*
 * Describes one voucher design by int key, name, Guid, change date and integer length; every value
 * member is non-nullable, so an unset date reads DateTime.MinValue.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class VoucherDesignTable : ICloudEntity
{
    [Key]
    public int VoucherDesignID { get; set; }

    public string VoucherDesignName { get; set; }

    public Guid VoucherDesignGUID { get; set; }

    public DateTime VoucherDesignChangeDate { get; set; }

    public int VoucherDesignLength { get; set; }
}
