/*
 * Registers one scoped IEntityService per synced entity in the dependency container, keyed by
 * TenantType. Three private helpers each add a single keyed descriptor: the generic
 * EntityService<TEntity> or a dedicated service type under the BackOffice key, or the generic
 * service under the TableTracking key. The two public methods chain these helpers over fixed
 * entity lists and hand back the same collection, so startup code can chain further calls. The two
 * lists are independent, and each key gets services only from the method that fills it.
 */
using Cloud.Sync.Contracts.Entities.BackOffice;
using Cloud.Sync.Contracts.Entities.TableTracking;
using Cloud.Sync.Contracts.Interfaces;
using Cloud.Sync.Core;
using Cloud.Sync.Core.Service;
using Cloud.Sync.Core.Service.EJ;
using Microsoft.Extensions.DependencyInjection;

namespace Cloud.Sync.Service;

/// <summary>
/// Every entity service is registered under the one interface with a key, so resolving all services
/// for a key returns them in the order they were registered.
/// </summary>
static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the generic EntityService for a back-office entity under the BackOffice key.
    /// </summary>
    private static IServiceCollection AddBackOfficeEntity<TEntity>(this IServiceCollection services)
        where TEntity : ICloudEntity
    {
        // EntityService<TEntity> is closed over the entity type, so each call adds its own
        // descriptor. AddKeyedScoped always adds rather than replacing. Calling it twice for the
        // same entity therefore gives two instances when all BackOffice services are resolved.
        // Within one DI scope each registered service is built once and reused.
        return services.AddKeyedScoped<IEntityService, EntityService<TEntity>>(TenantType.BackOffice);
    }

    /// <summary>
    /// Used for entities that need their own service type rather than the generic EntityService. It
    /// registers under the same BackOffice key.
    /// </summary>
    private static IServiceCollection AddBackOfficeEntityService<TService>(this IServiceCollection services)
        where TService : class, IEntityService
    {
        // The container builds TService through its constructor, so whatever that constructor
        // takes must also be registered. Generic service types such as EJTableService<EJTable> are
        // closed before they reach here. EJTableService<EJTable> and EJTableService<EJMediaTable>
        // are thus two separate entries, not one.
        return services.AddKeyedScoped<IEntityService, TService>(TenantType.BackOffice);
    }

    /// <summary>
    /// Registers the generic EntityService for an entity under the TableTracking key, apart from
    /// the back-office set.
    /// </summary>
    private static IServiceCollection AddTableTrackingEntity<TEntity>(this IServiceCollection services)
        where TEntity : ICloudEntity
    {
        // Only the key differs from AddBackOfficeEntity. Resolving services for the BackOffice key
        // never yields these, and resolving for TableTracking never yields the back-office ones.
        // An entity must be added to the chain whose key its consumer asks for.
        return services.AddKeyedScoped<IEntityService, EntityService<TEntity>>(TenantType.TableTracking);
    }

    /// <summary>
    /// Each helper returns the same collection, so the chain adds one BackOffice descriptor per
    /// line. Most entries use the generic EntityService. LocationStkTableService and the
    /// EJTableService, EJItemService and EJMediaCardService entries use their own service types,
    /// while EJRecipeUsageTable, in the middle of the EJ group, still uses the generic one. When a
    /// single IEntityService is resolved for this key rather than the whole set, the container
    /// returns the last registration, here EJItemService&lt;EJTaxTable&gt;. ServiceStatus in this
    /// list is the type whose column mapping ConfigureDapper sets up in the other file.
    /// </summary>
    public static IServiceCollection AddScopedBackOfficeEntities(this IServiceCollection services)
    {
        // The order of this chain is the order in which consumers of the BackOffice key get the
        // services. Reordering it changes that order.
        return services.AddBackOfficeEntity<AccountHeaderTable>()
            .AddBackOfficeEntity<AccountItemsTable>()
            .AddBackOfficeEntity<Allergens>()
            .AddBackOfficeEntity<CampaignTable>()
            .AddBackOfficeEntity<CardMediaLinksTable>()
            .AddBackOfficeEntity<CategoryTable>()
            .AddBackOfficeEntity<ClerkGroupTable>()
            .AddBackOfficeEntity<ClerkGroupVenueTable>()
            .AddBackOfficeEntity<ClerkRoleTable>()
            .AddBackOfficeEntity<ClerkSecurityTable>()
            .AddBackOfficeEntity<ComboLinksTable>()
            .AddBackOfficeEntity<ComboProductSizeTable>()
            .AddBackOfficeEntity<ComboTable>()
            .AddBackOfficeEntity<ConnectionTable>()
            .AddBackOfficeEntity<CustomReports>()
            .AddBackOfficeEntity<DBTableVersions>()
            .AddBackOfficeEntity<DiscountTable>()
            .AddBackOfficeEntity<DrawerOpenTimesTable>()
            .AddBackOfficeEntity<EventCatalogueTable>()
            .AddBackOfficeEntity<EventMenuTable>()
            .AddBackOfficeEntity<EventQuestionSetTable>()
            .AddBackOfficeEntity<FamilyTable>()
            .AddBackOfficeEntity<ImageTable>()
            .AddBackOfficeEntity<InventoryGrpTable>()
            .AddBackOfficeEntity<LanguageTable>()
            .AddBackOfficeEntity<LocationFilterTable>()
            .AddBackOfficeEntity<LocationTable>()
            .AddBackOfficeEntity<LocationTimePeriodsTable>()
            .AddBackOfficeEntity<MasterProductGroupTable>()
            .AddBackOfficeEntity<MediaDescriptionTable>()
            .AddBackOfficeEntity<MemberCampaignTable>()
            .AddBackOfficeEntity<MemberClassificationTable>()
            .AddBackOfficeEntity<MemberPriceLevelsTable>()
            .AddBackOfficeEntity<MemberTypeTable>()
            .AddBackOfficeEntity<MMRules>()
            .AddBackOfficeEntity<MPRSImages>()
            .AddBackOfficeEntity<Nutrition>()
            .AddBackOfficeEntity<PeriodLocationSummaryHeaderTable>()
            .AddBackOfficeEntity<PeriodLocationSummaryItemTable>()
            .AddBackOfficeEntity<PriceLevelChanges>()
            .AddBackOfficeEntity<PriceLevelNamesTable>()
            .AddBackOfficeEntity<PrintGroupingTable>()
            .AddBackOfficeEntity<PromotionsHeaderTable>()
            .AddBackOfficeEntity<PurchaseOrderTable>()
            .AddBackOfficeEntity<ReasonCodeTable>()
            .AddBackOfficeEntity<RecipeTable>()
            .AddBackOfficeEntity<ReportSettingsTable>()
            .AddBackOfficeEntity<SaleTypeTable>()
            .AddBackOfficeEntity<SecurityGroupTable>()
            .AddBackOfficeEntity<SettingsTable>()
            .AddBackOfficeEntity<ServiceStatus>()
            .AddBackOfficeEntity<Sizes>()
            .AddBackOfficeEntity<StockMovementsTable>()
            .AddBackOfficeEntity<SuiteTable>()
            .AddBackOfficeEntity<SuiteTypeTable>()
            .AddBackOfficeEntity<SupplierTable>()
            .AddBackOfficeEntity<SupplierTransTable>()
            .AddBackOfficeEntity<SurchargeTable>()
            .AddBackOfficeEntity<TaxTable>()
            .AddBackOfficeEntity<TerminalReconciliationHeaderTable>()
            .AddBackOfficeEntity<TerminalReportTable>()
            .AddBackOfficeEntity<TerminalTable>()
            .AddBackOfficeEntity<TimePeriodGroups>()
            .AddBackOfficeEntity<TimeZones>()
            .AddBackOfficeEntity<TouchKeyboards>()
            .AddBackOfficeEntity<TouchLayouts>()
            .AddBackOfficeEntity<TouchSettingsTable>()
            .AddBackOfficeEntity<VoucherDesignTable>()
            .AddBackOfficeEntity<VoucherMappingTable>()
            .AddBackOfficeEntity<WebDashboardTable>()
            .AddBackOfficeEntity<WebDeliveryChargeTable>()
            .AddBackOfficeEntity<WebLocationTable>()
            .AddBackOfficeEntity<WebMasterTable>()
            .AddBackOfficeEntity<BatchReportTable>()
            .AddBackOfficeEntity<ClerkTable>()
            .AddBackOfficeEntity<EventAreaTerminalTable>()
            .AddBackOfficeEntity<EventCatalogueMenuTable>()
            .AddBackOfficeEntity<EventMenuCategoryTable>()
            .AddBackOfficeEntity<EventQuestionTable>()
            .AddBackOfficeEntity<EventRuleTable>()
            .AddBackOfficeEntity<EventTypeTable>()
            .AddBackOfficeEntity<FamilyVenueTable>()
            .AddBackOfficeEntity<GlobalConfigTable>()
            .AddBackOfficeEntity<MemberTable>()
            .AddBackOfficeEntity<Contracts.Entities.BackOffice.ProductTable>()
            .AddBackOfficeEntity<PromotionsItemsTable>()
            .AddBackOfficeEntity<SecurityGroupObjectTable>()
            .AddBackOfficeEntity<SupplierTransItemsTable>()
            .AddBackOfficeEntity<TaxCategoryTable>()
            .AddBackOfficeEntity<TaxPriceLevelTable>()
            .AddBackOfficeEntity<TimePeriods>()
            .AddBackOfficeEntity<TouchKB2Layout>()
            .AddBackOfficeEntity<TouchKeysFixed>()
            .AddBackOfficeEntity<TouchKeysFree>()
            .AddBackOfficeEntity<VenueTable>()
            .AddBackOfficeEntity<WebTradingHoursTable>()
            .AddBackOfficeEntity<ActionTable>()
            .AddBackOfficeEntity<EventAreaTemplateTable>()
            .AddBackOfficeEntity<EventCatalogueMenuAreaTypeTable>()
            .AddBackOfficeEntity<EventMenuItemTable>()
            .AddBackOfficeEntity<EventQuestionAreaTypeTable>()
            .AddBackOfficeEntity<EventTable>()
            .AddBackOfficeEntity<EventTypeLocationTable>()
            .AddBackOfficeEntity<ProductAllergenTable>()
            .AddBackOfficeEntity<ProductBarCodeTable>()
            .AddBackOfficeEntity<ProductFamilyTable>()
            .AddBackOfficeEntity<ProductNutritionTable>()
            .AddBackOfficeEntity<ProductPricesTable>()
            .AddBackOfficeEntity<VoucherTable>()
            .AddBackOfficeEntity<EventDetailTable>()
            .AddBackOfficeEntity<EventMenuItemFamilyTable>()
            .AddBackOfficeEntity<EventRuleTargetTable>()
            .AddBackOfficeEntity<VoucherActionTable>()
            .AddBackOfficeEntity<VoucherLedgerTable>()
            .AddBackOfficeEntity<EventDetailSuiteTable>()
            .AddBackOfficeEntity<EventLocationTable>()
            .AddBackOfficeEntity<EventSessionMenuTable>()
            .AddBackOfficeEntity<EventAnswerTable>()
            .AddBackOfficeEntity<EventDetailOrderTable>()
            .AddBackOfficeEntity<EventDetailSurchargeTable>()
            .AddBackOfficeEntity<EventSessionAreaTerminalTable>()
            .AddBackOfficeEntity<EventDetailOrderItemsTable>()
            .AddBackOfficeEntityService<LocationStkTableService>()
            .AddBackOfficeEntity<KitchenHeaderReportTable>()
            .AddBackOfficeEntity<KitchenItemReportTable>()
            .AddBackOfficeEntityService<EJTableService<EJTable>>()
            .AddBackOfficeEntityService<EJTableService<EJTableExtraTable>>()
            .AddBackOfficeEntityService<EJTableService<EJCanceledItemsTable>>()
            .AddBackOfficeEntityService<EJItemService<EJItemsTable>>()
            .AddBackOfficeEntityService<EJTableService<EJMediaTable>>()
            .AddBackOfficeEntityService<EJMediaCardService<EJMediaCardTable>>()
            .AddBackOfficeEntity<EJRecipeUsageTable>()
            .AddBackOfficeEntityService<EJTableService<EJStringTable>>()
            .AddBackOfficeEntityService<EJItemService<EJItemsExtraTable>>()
            .AddBackOfficeEntityService<EJItemService<EJTaxTable>>();
    }

    /// <summary>
    /// Unlike the back-office list, the EJ and kitchen entities here all use the generic
    /// EntityService, with no dedicated service types. Resolving one IEntityService for the
    /// TableTracking key returns the last entry, the service for TTTSettings. This method and
    /// AddScopedBackOfficeEntities must both be called for both keys to have services. Calling
    /// either one twice registers every entry in its list twice.
    /// </summary>
    public static IServiceCollection AddScopedTableTrackingEntities(this IServiceCollection services)
    {
        // Both this chain and the back-office chain list an entity named ProductTable. Each entry
        // is kept apart by its namespace and its key.
        return services
            .AddTableTrackingEntity<EJCampaignItemsTable>()
            .AddTableTrackingEntity<EJDetailTable>()
            .AddTableTrackingEntity<EJHeaderTable>()
            .AddTableTrackingEntity<EJMixMatchItemsTable>()
            .AddTableTrackingEntity<KitchenCategories>()
            .AddTableTrackingEntity<KitchenHeader>()
            .AddTableTrackingEntity<KitchenIds>()
            .AddTableTrackingEntity<KitchenItem>()
            .AddTableTrackingEntity<KitchenSettings>()
            .AddTableTrackingEntity<PosTables>()
            .AddTableTrackingEntity<Contracts.Entities.TableTracking.ProductTable>()
            .AddTableTrackingEntity<ReservationTable>()
            .AddTableTrackingEntity<TLDLayouts>()
            .AddTableTrackingEntity<TLDFloorPlans>()
            .AddTableTrackingEntity<TLDImages>()
            .AddTableTrackingEntity<TLDObjects>()
            .AddTableTrackingEntity<TouchTables>()
            .AddTableTrackingEntity<TTTSettings>();
    }
}
