/*
 * Holds one settings row as a long flat list of auto-properties, keyed by the short ID through
 * [Key], and implements ICloudEntity. Most entries are boolean switches or integer codes, and
 * several come in Tbl/Txt pairs or as Reservation names with and without an F suffix. The class
 * has no logic, so every value starts at the language default until set; a string initialised with
 * null! is still null. Any link between fields is kept by whatever code fills them.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.TableTracking;

public class TTTSettings: ICloudEntity
{
    /// <summary>
    /// short key, so ID ranges from -32768 to 32767.
    /// </summary>
    [Key]
    public short ID { get; set; }
    public int LocationNumber { get; set; }
    public bool EnableTableTracking { get; set; }
    /// <summary>
    /// MasterTerminal is a plain int, with no reference type tying it to ConnectionTable rows.
    /// </summary>
    public int MasterTerminal { get; set; }
    public bool PromptForClean { get; set; }
    public bool LockToMasterAfterGuestBill { get; set; }
    public bool EnableAvailableServings { get; set; }
    public bool PromptForCovers { get; set; }
    public bool EnableBistroOnFloorPlans { get; set; }
    public bool AllowItemClearing { get; set; }
    public bool EnableRemoteOrdering { get; set; }
    public int RemoteOrderMasterTerminal { get; set; }
    public bool ReservationsInUse { get; set; }
    /// <summary>
    /// Each Tbl value is followed by a Txt value of the same state name, from Vacant through Clean.
    /// OverTimeTbl/OverTimeTxt and OrderingTbl/OrderingTxt later follow the same pairing.
    /// </summary>
    public int VacantTbl { get; set; }
    public int VacantTxt { get; set; }
    public int ReservedTbl { get; set; }
    public int ReservedTxt { get; set; }
    public int SeatedTbl { get; set; }
    public int SeatedTxt { get; set; }
    public int OrderedTbl { get; set; }
    public int OrderedTxt { get; set; }
    public int BillTbl { get; set; }
    public int BillTxt { get; set; }
    public int CleanTbl { get; set; }
    public int CleanTxt { get; set; }
    /// <summary>
    /// Seven Reservation ints from Unconfirmed to Current are repeated below with an F suffix.
    /// ReservationCleanTable and ReservationCleanTableF later follow the same pattern.
    /// </summary>
    public int ReservationUnconfirmed { get; set; }
    public int ReservationConfirmed { get; set; }
    public int ReservationArrived { get; set; }
    public int ReservationSeated { get; set; }
    public int ReservationCompleted { get; set; }
    public int ReservationEmpty { get; set; }
    public int ReservationCurrent { get; set; }
    public int ReservationUnconfirmedF { get; set; }
    public int ReservationConfirmedF { get; set; }
    public int ReservationArrivedF { get; set; }
    public int ReservationSeatedF { get; set; }
    public int ReservationCompletedF { get; set; }
    public int ReservationEmptyF { get; set; }
    public int ReservationCurrentF { get; set; }
    public bool AllowCancelSale { get; set; }
    public bool HideClerkInfoLine { get; set; }
    public int AutoSaveTable { get; set; }
    public bool PromptForTableInfo { get; set; }
    /// <summary>
    /// RangeStart and RangeEnd are two independent ints, and nothing here checks that RangeStart is
    /// not above RangeEnd.
    /// </summary>
    public int RangeStart { get; set; }
    public int RangeEnd { get; set; }
    /// <summary>
    /// = null! only silences nullable warnings: the string is still null until a value is set, as
    /// with TabMerchantID and TabURL.
    /// </summary>
    public string LocationName { get; set; } = null!;
    public bool ConsolidatedReporting { get; set; }
    public bool SingleSalesFile { get; set; }
    public bool PickupOrdersOnly { get; set; }
    public bool PromptForCoversOnly { get; set; }
    public bool TTKeepPrices { get; set; }
    public bool LockToClerk { get; set; }
    public int CoversPerSession { get; set; }
    public bool CIDEnable { get; set; }
    public int CIDPort { get; set; }
    public bool DPEnable { get; set; }
    public bool BistroAlert { get; set; }
    public int BistroAlertTime { get; set; }
    public bool BistroTableAutoClose { get; set; }
    public bool BistroReservationsOnly { get; set; }
    public int ReservationCleanTable { get; set; }
    public int ReservationCleanTableF { get; set; }
    public int PromptKitchenPrintTransfer { get; set; }
    public int PrintPrior { get; set; }
    public bool TableSalesOnly { get; set; }
    public bool WarnOnTableFinalise { get; set; }
    public int OrderType { get; set; }
    public bool ClockInOutLocked { get; set; }
    /// <summary>
    /// long rather than bool, so EnableRestriction can hold any 64-bit value, not just on or off.
    /// </summary>
    public long EnableRestriction { get; set; }
    public string? RestrictionCategories { get; set; }
    public int PendingSort { get; set; }
    public int PendingSortDirection { get; set; }
    public int PriceLevel1 { get; set; }
    public int PriceLevel2 { get; set; }
    public bool SaveMember { get; set; }
    public int ReservationSearchInterfaceType { get; set; }
    public int ReservationSearchInterfaceId { get; set; }
    public int ReservationLookupInterfaceType { get; set; }
    public int ReservationLookupInterfaceId { get; set; }
    public int ReservationLookupField { get; set; }
    public int ReservationLookupType { get; set; }
    public bool SortSplitByDescription { get; set; }
    /// <summary>
    /// A bool switch followed by an int port, a nullable string, four short media numbers and an
    /// int surcharge PLU. Two more bool fields with the same prefix appear much later.
    /// </summary>
    public bool EnableTyroPayAtTable { get; set; }
    public int TyroPortNumber { get; set; }
    public string? TyroPassword { get; set; }
    public short TyroEFTMedia { get; set; }
    public short TyroMasterMedia { get; set; }
    public short TyroVisaMedia { get; set; }
    public short TYroOtherMedia { get; set; }
    public int TyroSurchargePLU { get; set; }
    public bool PromptOnLargeCovers { get; set; }
    public int LargeCoverValue { get; set; }
    /// <summary>
    /// OverTimeTime and TotalOverTimeTime are plain ints, and their type gives no unit.
    /// </summary>
    public int OverTimeTbl { get; set; }
    public int OverTimeTxt { get; set; }
    public int OverTimeTime { get; set; }
    public bool ShiftReporting { get; set; }
    public int AvailableServingsLocation { get; set; }
    /// <summary>
    /// LastAutoNumber, like LastTabNumber and DayNumber, is a stored int, and this class never
    /// increments any of them.
    /// </summary>
    public int LastAutoNumber { get; set; }
    public short ThirdPartyTabs { get; set; }
    public string TabMerchantID { get; set; } = null!;
    public string TabURL { get; set; } = null!;
    /// <summary>
    /// TabPollInterval is an int whose type gives no unit.
    /// </summary>
    public int TabPollInterval { get; set; }
    public int TabMediaID { get; set; }
    public string? TabUsername { get; set; }
    public string? TabPassword { get; set; }
    public bool EnableDashboard { get; set; }
    public int DashboardReportArea { get; set; }
    public string? DashboardPassword { get; set; }
    public string? DashboardTheme { get; set; }
    public int DashboardInterval { get; set; }
    public bool PromptKitchenPrintCleared { get; set; }
    public bool ConsolidatedHeader { get; set; }
    public bool FinaliseZeroOrders { get; set; }
    public int LastTabNumber { get; set; }
    public int ClockInOutLockedBy { get; set; }
    public bool TyroRetailMode { get; set; }
    public bool TyroSingleClerkMode { get; set; }
    public bool ByCashDrawer { get; set; }
    public bool AllowTableLast { get; set; }
    /// <summary>
    /// Non-nullable string without null!, so it stays null until assigned.
    /// </summary>
    public string Prefix { get; set; }
    public bool Barcode2D { get; set; }
    public int DayNumber { get; set; }
    public int DisplayBookingAndMemberName { get; set; }
    public int TableLimitWarning { get; set; }
    public int MasterReindexTerminal { get; set; }
    public bool RepriceOnMemberSwipe { get; set; }
    public int DashboardCultureId { get; set; }
    public int TotalOverTimeTime { get; set; }
    /// <summary>
    /// Three print group ids and three nullable colour strings run in parallel for the first,
    /// second and third course.
    /// </summary>
    public int FirstCoursePrintGroupId { get; set; }
    public int SecondCoursePrintGroupId { get; set; }
    public int ThirdCoursePrintGroupId { get; set; }
    public string? FirstCourseColour { get; set; }
    public string? SecondCourseColour { get; set; }
    public string? ThirdCourseColour { get; set; }
    /// <summary>
    /// Another bool switch, followed by an int port, a split-tender flag, strings, and int tender
    /// and receipt types.
    /// </summary>
    public bool EnablePcEftpos { get; set; }
    public int PcEFtposPortNumber { get; set; }
    public bool PcEftposEnableSplitTender { get; set; }
    public string PcEftposEftId { get; set; }
    public string? PcEftposTenderDisplayName { get; set; }
    public string PcEftposMerchant { get; set; }
    public int PcEftposTenderType { get; set; }
    public int PcEftposReceiptType { get; set; }
    public string? PcEftposDisplayName { get; set; }
    public bool EnableManualReportData { get; set; }
    public bool AutoSeat { get; set; }
    public bool LiveClerkTimeClock { get; set; }
    public bool FinaliseOrdersNoPrompt { get; set; }
    public int OrdersType { get; set; }
    public int OrderingTbl { get; set; }
    public int OrderingTxt { get; set; }
    /// <summary>
    /// long, so WebReceiptId can exceed the int range used by the other counters.
    /// </summary>
    public long WebReceiptId { get; set; }
    public bool ConsolidatedReportingTotalsOnly { get; set; }
    public bool AllowCancelSaleBistro { get; set; }
    public bool AllowCancelSaleTAB { get; set; }
    public bool FinaliseDelayedOrderPrompt { get; set; }
    public int OrderClerk { get; set; }
    public string? RestrictionMsgBoxCaption { get; set; }
    public string? RestrictionMsgBoxText { get; set; }
    /// <summary>
    /// short, unlike the int codes around it, so RestrictionPromptFor holds -32768 to 32767.
    /// </summary>
    public short RestrictionPromptFor { get; set; }
    public bool AllowPOSAPIFinaliseTable { get; set; }
    public int SettingsRefresh { get; set; }
    public int BistroAutoCloseTime { get; set; }
}
