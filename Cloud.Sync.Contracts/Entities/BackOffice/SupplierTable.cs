/*
 * The supplier master record, keyed by the string Supplier_ID. It holds contact and address
 * details, current and total purchases, last purchase and payment dates, GL and account codes, and
 * ordering limits. The SendPO_ fields configure how purchase orders are sent: the method and type,
 * document paths, and the FTP server, port, passive mode, user, password and local and remote
 * paths.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SupplierTable : ICloudEntity
    {
        /// <summary>
        /// The key is text rather than a number, and ParentSupplier_ID holds another value of the
        /// same kind.
        /// </summary>
        [Key]
        public string Supplier_ID { get; set; }
        public string Supplier_Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string State { get; set; }
        public string Postcode { get; set; }
        public string Contact { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public decimal Current_Purchases { get; set; }
        public decimal Total_Purchases { get; set; }
        /// <summary>
        /// These dates are nullable so they can be absent. SupplierChangeDate is not nullable and
        /// defaults to DateTime.MinValue when unset.
        /// </summary>
        public DateTime? Last_Purchase { get; set; }
        public DateTime? Last_Payment { get; set; }
        public string GL_Code { get; set; }
        public int CounterID { get; set; }
        public string SupplierNotes { get; set; }
        public string SuppMobile { get; set; }
        public string SuppABN { get; set; }
        public string SuppeMail { get; set; }
        public string SuppWeb { get; set; }
        public string AccountID { get; set; }
        public DateTime SupplierChangeDate { get; set; }
        /// <summary>
        /// These flags are shorts rather than bools, so they can hold values other than 0 and 1.
        /// </summary>
        public short TrackBackOrders { get; set; }
        public short Active { get; set; }
        public short SendToRemotes { get; set; }
        public short SendPO_Method { get; set; }
        public string HttpUrl { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public decimal POAuthorisationLimit { get; set; }
        public short SendPO_Type { get; set; }
        public string SendPO_DocumentPath { get; set; }
        public string SendPO_FTPServer { get; set; }
        /// <summary>
        /// The FTP port is kept as a string, so it is not parsed as a number in this class.
        /// </summary>
        public string SendPO_FTPPort { get; set; }
        public bool SendPO_FTPIsPassive { get; set; }
        public string SendPO_FTPUser { get; set; }
        public string SendPO_FTPPassword { get; set; }
        public string SendPO_PurchaseOrderPath { get; set; }
        public string SendPO_InvoicePath { get; set; }
        public string SendPO_RemotePurchaseOrderPath { get; set; }
        public string SendPO_RemoteInvoicePath { get; set; }
        public bool ManPO { get; set; }
        public string ParentSupplier_ID { get; set; }
        public string Locations { get; set; }
        public string PaymentTermsCode { get; set; }
        public Guid? GUID { get; set; }
        public string CardID { get; set; }
        public int? RebateAccount { get; set; }
        public int LanguageLCID { get; set; }
        /// <summary>
        /// The minimum order value and minimum case quantity are non-nullable, so a row where they
        /// were never set carries 0.
        /// </summary>
        public decimal MinOrderValue { get; set; }
        public int MinOrderCaseQty { get; set; }
    }
}
