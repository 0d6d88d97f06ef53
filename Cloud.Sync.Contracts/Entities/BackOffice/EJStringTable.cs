/*
 * Holds one string row keyed by ID. It has an Int16 String_Line_Counter and a Transaction_Number
 * of the same name and Int64 type as the key of EJTable.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJStringTable : ICloudEntity
    {
        [Key]
        public Int64 ID { get; set; }

        public Int64 Transaction_Number { get; set; }

        public String String_Field { get; set; }

        public Int16 String_Line_Counter { get; set; }

        public String InventoryCode { get; set; }

        public Int64 ProcessFlags { get; set; }

    }
}
