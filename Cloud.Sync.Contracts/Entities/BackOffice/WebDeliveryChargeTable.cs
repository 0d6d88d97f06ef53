/*
 * Holds one charge band from FromValue to ToValue with a byte ChargeType and decimal ChargeValue;
 * nothing here enforces FromValue not exceeding ToValue.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class WebDeliveryChargeTable : ICloudEntity
{
    [Key]
    public int ChargeId { get; set; }

    public decimal FromValue { get; set; }

    public decimal ToValue { get; set; }

    public byte ChargeType { get; set; }

    public decimal ChargeValue { get; set; }
}
