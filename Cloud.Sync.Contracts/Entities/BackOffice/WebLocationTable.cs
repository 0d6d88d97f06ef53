/*
 * Holds the web settings for one location, keyed by the short LocationId: page text and logo,
 * pricing and payment options, gateway and network host fields, email recipients, ordering,
 * reservation, stock and member options. It is a plain ICloudEntity property bag with no logic.
 * Many modes are stored as byte, each holding 0 to 255 with no enum restricting the values. Only
 * six value members are nullable.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class WebLocationTable : ICloudEntity
{
    /// <summary>
    /// A short key, matching the type of WebTradingHoursTable.LocationId and
    /// WebMasterTable.DefaultLocationId.
    /// </summary>
    [Key]
    public short LocationId { get; set; }

    public int TerminalId { get; set; }

    public int OrderId { get; set; }

    public string PageTitle { get; set; }

    /// <summary>
    /// Raw bytes with no length limit; WebMasterTable.PageLogo has the same shape.
    /// </summary>
    public byte[] PageLogo { get; set; }

    public int CultureId { get; set; }

    /// <summary>
    /// A byte mode code; this type defines no meaning for each value, and values above 255 cannot
    /// be stored.
    /// </summary>
    public byte PriceMode { get; set; }

    public byte PriceDisplay { get; set; }

    public bool PointsOnly { get; set; }

    public byte ProcessingMethod { get; set; }

    public byte GatewayMode { get; set; }

    public string GatewayUrl { get; set; }

    public string GatewayId { get; set; }

    public bool PayPalEnabled { get; set; }

    public string PayPalUrl { get; set; }

    public string PayPalId { get; set; }

    public string PayPalCurrencyCode { get; set; }

    public string PayPalIdentityToken { get; set; }

    public string NetPosHostIp { get; set; }

    public int NetPosPortNo { get; set; }

    public string EmailSenderName { get; set; }

    public string EmailSenderAddress { get; set; }

    /// <summary>
    /// Recipient lists here and in ReservationRecipients and EditMembersRecipients are single
    /// strings; no separator is enforced.
    /// </summary>
    public string EmailRecipients { get; set; }

    public string RedirectUrl { get; set; }

    public string TermsConditions { get; set; }

    public string TTConnectionString { get; set; }

    public string ThemeId { get; set; }

    public byte LocationType { get; set; }

    public bool OrderTimesEnabled { get; set; }

    public short DefaultDelayTime { get; set; }

    public byte OrderPaymentMethod { get; set; }

    public byte OrderTypes { get; set; }

    /// <summary>
    /// One of the six nullable value members, so a location can carry no media id here.
    /// </summary>
    public short? GatewayMediaId { get; set; }

    public short? PayPalMediaId { get; set; }

    public bool NetPosEnableSsl { get; set; }

    public short NetPosSendTimeout { get; set; }

    public int NetPosInterfaceId { get; set; }

    public int NetPosInterfaceType { get; set; }

    public bool TableNumbersEnabled { get; set; }

    public byte NetPosLookupField { get; set; }

    public byte NetPosLookupType { get; set; }

    public bool GuestLoginEnabled { get; set; }

    public int GuestLoginId { get; set; }

    public bool SignupEnabled { get; set; }

    public short? DefaultClassificationId { get; set; }

    public short ReservationMaxCovers { get; set; }

    public bool MenuCategoriesEnabled { get; set; }

    public byte DefaultSliderPosition { get; set; }

    public bool OrderCommentsEnabled { get; set; }

    public bool AccountChargeEnabled { get; set; }

    public bool AccountPaymentEnabled { get; set; }

    /// <summary>
    /// Each surcharge is a byte type code paired with a decimal value, repeated for the second
    /// payment route below; a value such as 2.50 is kept exactly because decimal stores base-10
    /// digits.
    /// </summary>
    public byte GatewaySurchargeType { get; set; }

    public decimal GatewaySurchargeValue { get; set; }

    public byte PayPalSurchargeType { get; set; }

    public decimal PayPalSurchargeValue { get; set; }

    public string NetPosAccessCode { get; set; }

    public string NetPosLookupAccessCode { get; set; }

    public int NetPosDefaultInterfaceId { get; set; }

    public string AddToCartButtonText { get; set; }

    public int ClerkId { get; set; }

    public string TableNumberLabelText { get; set; }

    public byte MenuMode { get; set; }

    public string GatewayUsername { get; set; }

    public string GatewayCurrencyCode { get; set; }

    public bool ReservationSendCustomerEmail { get; set; }

    public bool ReservationSendVenueEmail { get; set; }

    public string ReservationRecipients { get; set; }

    public bool RedemptionEnabled { get; set; }

    public byte EditMembersMode { get; set; }

    public string EditMembersRecipients { get; set; }

    public bool IgnoreSittingTime { get; set; }

    public byte ProductDisplayMode { get; set; }

    public bool ShowListViewImages { get; set; }

    public byte StockLevelType { get; set; }

    /// <summary>
    /// This int amount is stored independently of StockLevelType, StockLevelSource and
    /// AllowOutOfStockOrdering; no rule here ties them together.
    /// </summary>
    public int StockLevelAmount { get; set; }

    public bool AllowOutOfStockOrdering { get; set; }

    public byte StockLevelSource { get; set; }

    public string WooSecret { get; set; }

    public bool AllowUnmatchedProducts { get; set; }

    /// <summary>
    /// Plain int, so it reads 0 when unset, whatever AllowUnmatchedProducts holds.
    /// </summary>
    public int UnmatchedProductPlu { get; set; }

    public byte ProductDisplayText { get; set; }

    public bool ShowSize { get; set; }

    public string WebFooterMessage { get; set; }

    public bool ShowProfileImage { get; set; }

    public bool DisableProfileImageEdit { get; set; }

    public short OAMenuMode { get; set; }

    /// <summary>
    /// OAClubId and OADeviceId are int?, so either can be null, while OAMenuMode, a plain short,
    /// always has a value.
    /// </summary>
    public int? OAClubId { get; set; }

    public int? OADeviceId { get; set; }

    public bool IsTwaEnabled { get; set; }

    public int? TerminalProfileId { get; set; }
}
