/*
 * Describes one payment media row with no logic of its own. ID and Transaction_Number are both
 * marked [Key], and Transaction_Number matches the key of EJTable by name and Int64 type.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJMediaTable : ICloudEntity
    {
        [Key]
        public Int64 ID { get; set; }

        [Key]
        public Int64 Transaction_Number { get; set; }

        public Int16 MediaType { get; set; }

        public Decimal MediaAmount { get; set; }

        public Int32 Account_Number { get; set; }

        public Int64 ProcessFlags { get; set; }

        /// <summary>
        /// This is nullable here, although Clerk_Number is a non-nullable Int32 on EJTable and
        /// EJItemsTable, so a media row may carry no clerk.
        /// </summary>
        public Int32? Clerk_Number { get; set; }

        public Int16 CashDrawer { get; set; }

        public Int32 RedemptionRatio { get; set; }

        public String CREDITCARDPREFIX { get; set; }

        public Int16 TaxId { get; set; }

        public String RoomNumber { get; set; }

        public Int16? ePurseNumber { get; set; } 

        public string ExternalID { get; set; } 
        public string Integrator { get; set; } 
        /// <summary>
        /// A nullable long, so null means no value was set.
        /// </summary>
        public long? LinkedMediaId { get; set; }

        public int InterfaceType { get; set; }
        public int InterfaceId { get; set; }
    }
}
