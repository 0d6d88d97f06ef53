/*
 * Adds extra fields for a transaction, keyed by Transaction_Number alone, with the same name and
 * Int64 type as the key of EJTable, so one row here can line up with one EJTable row. Every field
 * apart from the key and IsBistro is nullable or a string, so missing data can stay null. IsBistro
 * defaults to false.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJTableExtraTable : ICloudEntity
    {
        [Key]
        public Int64 Transaction_Number { get; set; }

        public Guid? TableGUID { get; set; }

        public String DSSOverrideCode { get; set; }

        public Int32? EventId { get; set; }

        public int? SuiteId { get; set; }

        public string ExternalSuiteId { get; set; }

        public int? EventDetailOrderId { get; set; }

        public int? EventDetailId { get; set; }

        public int? SuiteSurchargeId { get; set; }

        public string ExternalID { get; set; }

        public string CustomerNumber { get; set; }

        public string OnlineOrderID { get; set; }

        public string Integrator { get; set; }

        public int? SaleTypeId { get; set; }

        /// <summary>
        /// SaleStart, PaymentStart and SaleCompleted are nullable, so a stage that was not recorded
        /// stays null.
        /// </summary>
        public DateTime? SaleStart { get; set; }

        public DateTime? PaymentStart { get; set; }

        public DateTime? SaleCompleted { get; set; }

        public int? TerminalIdFrom { get; set; }

        public bool IsBistro { get; set; }

        public string TipParentOnlineOrderID { get; set; }

    }
}
