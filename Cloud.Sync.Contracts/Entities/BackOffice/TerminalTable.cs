/*
 * A terminal setup row keyed by TerminalNo. It holds the name, printer port, till type and zone,
 * and the last transaction, reconcile, change and full-update dates. It also holds the default
 * location, IP text, master and table or bistro options, an optional master terminal and keypad, a
 * current price level, a terminal type and a cloud device ID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TerminalTable : ICloudEntity
    {
        [Key]
        public int TerminalNo { get; set; }
        public string TerminalName { get; set; }
        public short PrinterPort { get; set; }
        public int RemoteTerminal { get; set; }
        public short Till_Type { get; set; }
        public short Zone_Num { get; set; }
        /// <summary>
        /// These dates are non-nullable, so a terminal where they were never set carries
        /// DateTime.MinValue.
        /// </summary>
        public DateTime LastTransactionDate { get; set; }
        public DateTime LastReconciled { get; set; }
        public DateTime TerminalChangeDate { get; set; }
        public bool TerminalActive { get; set; }
        public DateTime LastFullUpdate { get; set; }
        public int DefaultLocation { get; set; }
        /// <summary>
        /// TillIp is a string, so the address is not parsed in this class.
        /// </summary>
        public string TillIp { get; set; }
        public bool MasterTill { get; set; }
        public bool UseTables { get; set; }
        public bool UseBistros { get; set; }
        public int StartBistro { get; set; }
        public int EndBistro { get; set; }
        public bool FineDiningTill { get; set; }
        /// <summary>
        /// MasterTerminal and Keypad are nullable, so null means no value is stored.
        /// </summary>
        public int? MasterTerminal { get; set; }
        public Guid rowguid { get; set; }
        public int? Keypad { get; set; }
        public string StatusFlags { get; set; }
        public short CurrentPL { get; set; }
        public string Zone_Host { get; set; }
        public short TerminalType { get; set; }
        public string ADeptID { get; set; }
        public string CloudDeviceID { get; set; }
    }
}
