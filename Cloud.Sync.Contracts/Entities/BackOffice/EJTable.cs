/*
 * Describes one transaction header as a flat ICloudEntity keyed by Transaction_Number. That Int64
 * name and type is repeated by the item, cancelled-item, media and string rows. It carries totals,
 * clerk, member, table and cover counts, with no logic of its own.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJTable : ICloudEntity
    {
        [Key]
        public Int64 Transaction_Number { get; set; }

        public Int32 Register_ID { get; set; }

        public Int32 Receipt_Number { get; set; }

        public Int16 Location_Number { get; set; }

        public Int16 VenueID { get; set; }

        /// <summary>
        /// Receipt_Date_Time and SQLPostDate are non-nullable DateTime values, so an unset value
        /// reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Receipt_Date_Time { get; set; }

        public Int32 Clerk_Number { get; set; }

        public Int32 Member_Number { get; set; }

        public Decimal Sale_Total { get; set; }

        public Int16 Current_Transaction { get; set; }

        public Int16 PostingStatus { get; set; }

        public Decimal TotalCost { get; set; }

        public Int32 Table_Number { get; set; }

        /// <summary>
        /// PointsTotal and NEWPTSBAL are Single, while the money totals are Decimal.
        /// </summary>
        public Single PointsTotal { get; set; }

        public Int16 Period { get; set; }

        public Int16 CustomerCounter { get; set; }

        public Int16 SaleType { get; set; }

        public Decimal TaxTotal { get; set; }

        public Decimal Sale_Total_Ex { get; set; }

        public Decimal TaxFREE { get; set; }

        public Int64 ProcessFlags { get; set; }

        public Int32 ProcessVersion { get; set; }

        public Single NEWPTSBAL { get; set; }

        public Decimal NEWACBAL { get; set; }

        public DateTime SQLPostDate { get; set; }

        public Int32 AdultCovers { get; set; }

        public Int32 ChildCovers { get; set; }

        /// <summary>
        /// A nullable Guid, so a transaction may have no table GUID. EJTableExtraTable holds a
        /// field of the same name and type.
        /// </summary>
        public Guid? TableGUID { get; set; }

        public Int16 ReasonID { get; set; }
        public string PostCode { get; set; }

        public Int16 Classification { get; set; }

        public float LoyaltyMultiplier { get; set; }

        public Int32 OrderTypeID { get; set; }

    }
}
