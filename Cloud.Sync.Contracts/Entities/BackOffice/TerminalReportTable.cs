/*
 * Stores the text of one receipt per row, keyed by ID, together with the terminal number, receipt
 * number and receipt date and time.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TerminalReportTable : ICloudEntity
    {
        [Key]
        public int ID { get; set; }
        public int TerminalNo { get; set; }
        public int Receipt_Number { get; set; }
        public DateTime Receipt_Date_Time { get; set; }
        public string ReceiptString { get; set; }
    }
}
