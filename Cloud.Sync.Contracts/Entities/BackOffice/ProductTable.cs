/*
 * Carries one record keyed by the string Inventory_Code as plain get/set properties with no logic.
 * PLU_Number is an ordinary int here, not a key, so this class does not enforce unique PLU
 * numbers. Measures such as Product_Group, StockSize, TotalServings and Weight are float, while
 * StandardDrinkValue and CookingTime are decimal.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ProductTable : ICloudEntity
    {
        [Key]
        public string Inventory_Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Product_Group is a float, so whole numbers above 16777216 cannot all be held exactly;
        /// 16777217 is stored as 16777216.
        /// </summary>
        public float Product_Group { get; set; }
        public string Inventory_Flag { get; set; }
        public short Base_Qty { get; set; }
        public short StockCategory { get; set; }
        public bool Recipe { get; set; }
        public int PLU_Number { get; set; }
        public string Stock_Notes { get; set; }
        public short String_PLU { get; set; }
        public short Product_Type { get; set; }
        public float StockSize { get; set; }
        public short SizeID { get; set; }
        public short Discontinued { get; set; }
        public string POSDisplay { get; set; }
        public bool ScalesPLU { get; set; }
        public string Filter { get; set; }
        public int UnitsPerCase { get; set; }
        /// <summary>
        /// Active, Discontinued and HasChanges are shorts rather than bools, so any value in the
        /// short range is kept as given.
        /// </summary>
        public short Active { get; set; }
        public short HasChanges { get; set; }
        public DateTime ProductChangeDate { get; set; }
        /// <summary>
        /// rowguid reads Guid.Empty and Modifier reads null until set; this class generates
        /// neither.
        /// </summary>
        public Guid rowguid { get; set; }
        public int SpecialID { get; set; }
        public string Parent { get; set; }
        public int? SellUnit { get; set; }
        public int HHID { get; set; }
        public int TimeToMake { get; set; }
        public float TotalServings { get; set; }
        public string PrimarySupplier { get; set; }
        public Guid? Modifier { get; set; }
        public string KitchenPrinters { get; set; }
        public int ImageID { get; set; }
        /// <summary>
        /// Cat1 to Cat4 are independent shorts, and no link between them is checked here.
        /// </summary>
        public short Cat1 { get; set; }
        public short Cat2 { get; set; }
        public short Cat3 { get; set; }
        public short Cat4 { get; set; }
        public bool LockCaseQty { get; set; }
        public short IsMod { get; set; }
        public string LongDescription { get; set; }
        public int Tare { get; set; }
        public string HostID { get; set; }
        public int PointsValue { get; set; }
        public float Weight { get; set; }
        public int WebRedemptionRatio { get; set; }
        public int WebMinPointsSpend { get; set; }
        public string WebProductNotes { get; set; }
        public short ShelfLife { get; set; }
        public string EFTCode { get; set; }
        public int DownsizeProduct { get; set; }
        public int UpsizeProduct { get; set; }
        public bool BPSAPExport { get; set; }
        public string ERPProductCode { get; set; }
        public string ProductPostLinks { get; set; }
        public bool ReverseQtyAtPOS { get; set; }
        public string CountryText { get; set; }
        public short CountryPercentage { get; set; }
        public short CountryLogo { get; set; }
        public short ShelfLifeType { get; set; }
        public string ItemCode { get; set; }
        /// <summary>
        /// ProductCreateDate is the only nullable date. ProductChangeDate and
        /// LantetiaProductChangeDate read DateTime.MinValue until set.
        /// </summary>
        public DateTime? ProductCreateDate { get; set; }
        public decimal StandardDrinkValue { get; set; }
        public decimal CookingTime { get; set; }
        public string Stock_Ingredients { get; set; }
        public DateTime LantetiaProductChangeDate { get; set; }
    }
}
