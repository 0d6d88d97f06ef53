/*
 * Carries one record keyed by the string InventoryBarCode, so each barcode appears once.
 * InventoryID is not a key and can repeat across records.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ProductBarCodeTable : ICloudEntity
    {
        public string InventoryID { get; set; }
        [Key]
        public string InventoryBarCode { get; set; }
        public string UpcBarCode { get; set; }
        public int? BarCodeType { get; set; }
        public int LineCounter { get; set; }
        public DateTime? BarCodeLastScanedDate { get; set; }
        public DateTime? BarCodeCreateDate { get; set; }
        /// <summary>
        /// BarCodeChangeDate is non-nullable, unlike the other two dates.
        /// </summary>
        public DateTime BarCodeChangeDate { get; set; }
    }
}
