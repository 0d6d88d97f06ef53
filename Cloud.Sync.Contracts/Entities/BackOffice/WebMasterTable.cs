/*
 * Holds site-wide settings keyed by ConfigId: deployment address, default location ids, mail
 * server settings, page title and logo, theme, analytics flags and a set of MemberPortalApp
 * display options. It is a plain ICloudEntity property bag with no logic.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class WebMasterTable : ICloudEntity
{
    [Key]
    public int ConfigId { get; set; }

    public string DeploymentUrl { get; set; }

    /// <summary>
    /// DefaultLocationId, DefaultMemberLocationId, DefaultReservationLocationId and
    /// MemberPortalAppLocationId are shorts, the same type as WebLocationTable.LocationId.
    /// </summary>
    public short DefaultLocationId { get; set; }

    public int DefaultRedemptionRatio { get; set; }

    public string SmtpServer { get; set; }

    public string SmtpUser { get; set; }

    public string SmtpPassword { get; set; }

    public short SmtpPort { get; set; }

    public bool SmtpSecure { get; set; }

    public bool SmtpTextOnly { get; set; }

    public string PageTitle { get; set; }

    public byte[] PageLogo { get; set; }

    public string RedirectUrl { get; set; }

    public bool TransactionHistoryEnabled { get; set; }

    public short DefaultMemberLocationId { get; set; }

    /// <summary>
    /// The only nullable value member, so a row can store no delivery charge product;
    /// MinimumOrderAmount, a plain decimal, reads 0 when unset.
    /// </summary>
    public int? DeliveryChargeProductId { get; set; }

    public short DefaultReservationLocationId { get; set; }

    public decimal MinimumOrderAmount { get; set; }

    public string ThemeId { get; set; }

    public bool AnalyticsEnabled { get; set; }

    public string AnalyticsId { get; set; }

    public short MemberBirthdayChange { get; set; }

    public string MemberPortalAppTitle { get; set; }

    /// <summary>
    /// Colours are held as int values; this type does not define how a number splits into colour
    /// components.
    /// </summary>
    public int MemberPortalAppPrimaryBackColour { get; set; }

    public int MemberPortalAppSecondaryBackColour { get; set; }

    public int MemberPortalAppPrimaryForeColour { get; set; }

    public int MemberPortalAppSecondaryForeColour { get; set; }

    public int MemberPortalAppAlertColour { get; set; }

    public byte[] MemberPortalAppMainLogo { get; set; }

    public short MemberPortalAppLocationId { get; set; }

    public int MemberPortalAppStartPage { get; set; }

    public int MemberPortalAppBarcodeType { get; set; }

    public string MemberPortalAppPrefix { get; set; }

    public bool MemberPortalAppUseAlternate { get; set; }

    public int CultureId { get; set; }

    public bool FullDebug { get; set; }

    public string AccessCode { get; set; }

    public string Region { get; set; }

    public bool AllowDuplicateEmails { get; set; }

    public int MemberPortalAppClerkId { get; set; }
}
