/*
 * Carries one location row keyed by the short Location_Number, with its description, price levels,
 * filters, graphics, counters, tax and address details, and account and ERP codes. Nothing here
 * computes or checks values; each property is read and written as stored.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class LocationTable : ICloudEntity
    {
        /// <summary>
        /// The same short type as Location_Number in LocationStkTable and MemberPriceLevelsTable
        /// and LocationNumber in EventTypeLocationTable.
        /// </summary>
        [Key]
        public short Location_Number { get; set; }

        public string Location_Description { get; set; }

        public string DeliveryAddress { get; set; }

        /// <summary>
        /// VirtualPriceLevel1 to VirtualPriceLevel10 are not declared together: 1 to 4 here, 5 and
        /// 6 further down, 7 to 10 later, so code that walks them by number has to list all ten.
        /// </summary>
        public short VirtualPriceLevel1 { get; set; }

        public short VirtualPriceLevel2 { get; set; }

        public short VirtualPriceLevel3 { get; set; }

        public short VirtualPriceLevel4 { get; set; }

        public short DefaultLocPriceLevel { get; set; }

        /// <summary>
        /// Filter1 to Filter4 parallel LocationSubFilter1 to LocationSubFilter4 in
        /// GlobalConfigTable.
        /// </summary>
        public string Filter1 { get; set; }

        public string Filter2 { get; set; }

        public string Filter3 { get; set; }

        public string Filter4 { get; set; }

        public short DrawFrom { get; set; }

        /// <summary>
        /// Location_VenueID is a short, the same type as FamilyVenueTable.VenueID.
        /// </summary>
        public short Location_VenueID { get; set; }

        public int LocationPLU { get; set; }

        /// <summary>
        /// Non-nullable, unlike BeginStockTakeDate and CommitStockTakeDate below, so an unset value
        /// reads DateTime.MinValue.
        /// </summary>
        public DateTime LocationChangeDate { get; set; }

        public short ClerkMode { get; set; }

        public short InventoryMode { get; set; }

        public bool SalesRounding { get; set; }

        public bool TaxBySales { get; set; }

        public bool OrderTaxBySale { get; set; }

        /// <summary>
        /// StaffDiscountAmount is a double, not a decimal.
        /// </summary>
        public double StaffDiscountAmount { get; set; }

        public int RoundingFormula { get; set; }

        public int DefaultSimpleTaxValue { get; set; }

        public Guid rowguid { get; set; }

        public short VirtualPriceLevel5 { get; set; }

        public short HoldInventory { get; set; }

        public short RetailPriceLevel { get; set; }

        public short VirtualPriceLevel6 { get; set; }

        public string StatusFlags { get; set; }

        public short GLDivision { get; set; }

        public DateTime? BeginStockTakeDate { get; set; }

        public string StockCountOwner { get; set; }

        public DateTime? CommitStockTakeDate { get; set; }

        public string Lantetia_Account_ID { get; set; }

        public string IdleGraphic { get; set; }

        public string BackgroundGraphic { get; set; }

        public string DefaultPLUGraphic { get; set; }

        public string SalesGraphic { get; set; }

        public short VirtualPriceLevel7 { get; set; }

        public short VirtualPriceLevel8 { get; set; }

        public short VirtualPriceLevel9 { get; set; }

        public short VirtualPriceLevel10 { get; set; }

        public short GPVarianceFilter { get; set; }

        public short IncludeInBarrelDraw { get; set; }

        public string HostStoreID { get; set; }

        public short Location_Type { get; set; }

        /// <summary>
        /// LastOrderNo and LastMemberNumber also exist on GlobalConfigTable; the location and
        /// global values are separate columns.
        /// </summary>
        public int LastOrderNo { get; set; }

        public bool ConsolidateScanData { get; set; }

        public short MB2LocPriceLevel { get; set; }

        public short TransferCostMethod { get; set; }

        public short FranchiseImportExportType { get; set; }

        public short BaseMemberPrice { get; set; }

        public int EmailGroupID { get; set; }

        public bool NonStockHolding { get; set; }

        /// <summary>
        /// LoyaltyMultiplier is a float.
        /// </summary>
        public float LoyaltyMultiplier { get; set; }

        public int NumberOfSalesToTrack { get; set; }

        public int DriveOffAccount { get; set; }

        public int IOUAccount { get; set; }

        public int LastMemberNumber { get; set; }

        public string TTConnectionString { get; set; }

        /// <summary>
        /// sendProductImages starts with a lowercase letter, and mappers that match names
        /// case-sensitively see that exact spelling.
        /// </summary>
        public bool sendProductImages { get; set; }

        public string TradingName { get; set; }

        public string ABN { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string State { get; set; }

        public string PostCode { get; set; }

        public string Phone { get; set; }

        public string Fax { get; set; }

        public string eMailAddress { get; set; }

        public string StoreMessage { get; set; }

        public string BankDetails { get; set; }

        public string StatementComments { get; set; }

        /// <summary>
        /// Tax1 to Tax4 are nullable shorts, so a slot can be empty rather than 0.
        /// </summary>
        public short? Tax1 { get; set; }

        public short? Tax2 { get; set; }

        public short? Tax3 { get; set; }

        public short? Tax4 { get; set; }

        public string DefaultSundryId { get; set; }

        public int BatchNo { get; set; }

        public string ERPLocationCode { get; set; }

        public string InventoryReferenceID { get; set; }
        public string GLPrefix { get; set; }

        public string PaymentGroup { get; set; }

        public string TipsSundryId { get; set; }

        /// <summary>
        /// WarehouseFamilyId is a non-nullable int, the same type as FamilyTable.FamilyID, and
        /// reads 0 when unset.
        /// </summary>
        public int WarehouseFamilyId { get; set; }

        public bool NonStocktakeLocation { get; set; }

        public bool LantetiaWebStore { get; set; }

        public string ADeptID { get; set; }

        public string CustomerNumber { get; set; }

        public string SalesOffice { get; set; }

        public string CostCentre { get; set; }

        public string LantetiaStoreID { get; set; }

        /// <summary>
        /// A plain bool, false unless set.
        /// </summary>
        public bool ExcludeFromPromotion { get; set; }
    }
}
