/*
 * Carries one record keyed by Member_Number as a plain set of get/set properties, with no logic,
 * validation or defaults beyond those of C# itself. Value types left unset hold 0, false,
 * Guid.Empty or DateTime.MinValue, while the nullable ones hold null. That lets a caller tell
 * "never set" from zero for fields such as Account_Balance, but not for Member_Sales or the ePurse
 * amounts. Money totals are decimal, while Member_Points and RewardCounter are double.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MemberTable : ICloudEntity
    {
        /// <summary>
        /// [Key] marks Member_Number as the identifier, so each record needs its own number.
        /// </summary>
        [Key]
        public int Member_Number { get; set; }
        public string Member_Alpha_Code { get; set; }
        public string Member_Firstname { get; set; }
        public string Member_SecondName { get; set; }
        public string Member_Surname { get; set; }
        public string Member_Sex { get; set; }
        public string Member_Salutation { get; set; }
        public string Member_Initials { get; set; }
        /// <summary>
        /// Street address and mailing address are separate sets of strings. Mail_Address_Active is
        /// only a nullable short, so nothing in this class requires the mailing set to be filled.
        /// </summary>
        public string Member_Address1 { get; set; }
        public string Member_Address2 { get; set; }
        public string Member_Address3 { get; set; }
        public string Member_State { get; set; }
        public string Member_Postcode { get; set; }
        public string Member_Business_Phone { get; set; }
        public string Member_Business_Fax { get; set; }
        /// <summary>
        /// Member_Points and Member_Points_YTD are double, so they keep fractional points, but sums
        /// can pick up binary rounding: adding 0.1 and 0.2 gives 0.30000000000000004.
        /// </summary>
        public double Member_Points { get; set; }
        public double Member_Points_YTD { get; set; }
        /// <summary>
        /// Member_Sales and Member_Sales_YTD are non-nullable decimals, so an unset value reads as
        /// 0 rather than null.
        /// </summary>
        public decimal Member_Sales { get; set; }
        public decimal Member_Sales_YTD { get; set; }
        /// <summary>
        /// Most dates in this class are nullable. MemberChangeDate and TierChangeDate are not, and
        /// they read DateTime.MinValue until set.
        /// </summary>
        public DateTime? Last_Transaction_Date { get; set; }
        public string Member_Notes { get; set; }
        public short Membership_Type { get; set; }
        public short Membership_Group { get; set; }
        public short? Membership_Status { get; set; }
        public string Member_Occupation { get; set; }
        public string Member_Interests { get; set; }
        public short? Mailing_Flag { get; set; }
        public string Member_Home_Phone { get; set; }
        public string Member_Mobile { get; set; }
        public string Member_Internet_Address { get; set; }
        public DateTime? Member_Birth_Date { get; set; }
        public DateTime? Member_Aniversary { get; set; }
        public DateTime? Member_Join_Date { get; set; }
        public DateTime? Member_LastPaid_Date { get; set; }
        public DateTime? Member_Renewal_Date { get; set; }
        public int? Member_Receipt_No { get; set; }
        public decimal? Member_Amount_Paid { get; set; }
        public short? ChangeFlag { get; set; }
        public string FolioNumber { get; set; }
        /// <summary>
        /// The Account_ amounts are nullable decimals, so arithmetic on them must handle null. For
        /// example, Account_Balance + Account_Limit is null if either operand is null.
        /// </summary>
        public decimal? Account_Limit { get; set; }
        public decimal? Account_Opening_Balance { get; set; }
        public decimal? Account_Balance { get; set; }
        public DateTime? Account_Last_Sale { get; set; }
        public DateTime? Account_Last_Payment { get; set; }
        public decimal? Account_Current_Period_Sales { get; set; }
        public decimal? Account_Total_Sales { get; set; }
        public short? Detailed_Statement { get; set; }
        public DateTime? Last_Statement_Date { get; set; }
        public short? Member_Price_Level { get; set; }
        public short? Mail_Address_Active { get; set; }
        public string Mail_Address1 { get; set; }
        public string Mail_Address2 { get; set; }
        public string Mail_Address3 { get; set; }
        public string Mail_State { get; set; }
        public string Mail_Postcode { get; set; }
        public short? Print_Card { get; set; }
        public string MemberABN { get; set; }
        public DateTime? FirstTransaction { get; set; }
        public DateTime? ActivateFrom { get; set; }
        public DateTime? ActivateTo { get; set; }
        public DateTime? tblOpen { get; set; }
        public bool PtsOnNextPurchase { get; set; }
        public int BonusPoints { get; set; }
        public string Nominated { get; set; }
        public string Seconded { get; set; }
        public int? Spouse { get; set; }
        public double RewardCounter { get; set; }
        public string Favourite { get; set; }
        public string PostBarCode { get; set; }
        public bool eMail_Flag { get; set; }
        public DateTime MemberChangeDate { get; set; }
        public short? Account_Active { get; set; }
        public int CardCounter { get; set; }
        public DateTime? CardPrinted { get; set; }
        /// <summary>
        /// rowguid is a non-nullable Guid and reads Guid.Empty until a caller assigns one; this
        /// class does not generate it.
        /// </summary>
        public Guid rowguid { get; set; }
        /// <summary>
        /// MemberPhoto is raw bytes with no size or format check.
        /// </summary>
        public byte[] MemberPhoto { get; set; }
        public string EmployeeID { get; set; }
        public string Member_URL { get; set; }
        public short Issue_Number { get; set; }
        public bool SMS_Flag { get; set; }
        /// <summary>
        /// ePurse1 to ePurse5 are non-nullable decimals and read 0 until set.
        /// </summary>
        public decimal ePurse1 { get; set; }
        public decimal ePurse2 { get; set; }
        public decimal ePurse3 { get; set; }
        public decimal ePurse4 { get; set; }
        public decimal ePurse5 { get; set; }
        public int VisitCounter { get; set; }
        public int? Member_Country { get; set; }
        public int? Mail_Country { get; set; }
        /// <summary>
        /// Member_Password is held as a byte array and Salt below as a nullable Guid. This class
        /// only stores them and does no hashing or comparison.
        /// </summary>
        public byte[] Member_Password { get; set; }
        public string ExternalSyncID { get; set; }
        public DateTime TierChangeDate { get; set; }
        public string Internal_Notes { get; set; }
        public bool PurchaseOrderRequired { get; set; }
        public bool RegoRequired { get; set; }
        public short MemberFlag { get; set; }
        public short Terms { get; set; }
        public short United { get; set; }
        public int EFTMask { get; set; }
        public bool GSTExemptAccount { get; set; }
        public short? OdometerRequired { get; set; }
        public short CustomStatus { get; set; }
        public decimal Account_Fee { get; set; }
        public DateTime? Last_Account_Charge { get; set; }
        public string DeviceId { get; set; }
        /// <summary>
        /// AuthTokenExpiration is a string, not a DateTime, so comparing it with a time needs
        /// parsing outside this class.
        /// </summary>
        public string AuthToken { get; set; }
        public string AuthTokenExpiration { get; set; }
        public Guid? Salt { get; set; }
        public bool RegoOdometerRequired { get; set; }
        public bool DirectDebit { get; set; }
    }
}
