/*
 * Narrows the rows synced for three EJ tables to those at or after a historical cutoff. Each
 * service overrides WhereClause to ask its EJQueryService for a filter on its own TableName. The
 * query service resolves the oldest transaction number from the tenant's cutoff, then the oldest
 * item and media card ids from that number, and caches each value on first use. The transaction
 * clause must therefore be built before either id clause.
 */
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Core.Service.EJ
{
    public class EJTableService<TEntity> : EntityService<TEntity> where TEntity : ICloudEntity
    {
        EJQueryService _queryService;
        public EJTableService(Tenant tenant, MessageService messageService, EJQueryService queryService) : base(tenant, messageService) => _queryService = queryService;

        public override Task<string> WhereClause => _queryService.TransactionNumberWhereClause(TableName);
    }

    public class EJItemService<TEntity> : EntityService<TEntity> where TEntity : ICloudEntity
    {
        EJQueryService _queryService;

        public EJItemService(Tenant tenant, MessageService messageService, EJQueryService queryService) : base(tenant, messageService) => _queryService = queryService;

        public override Task<string> WhereClause => _queryService.EJItemIdWhereClause(TableName);
    }

    public class EJMediaCardService<TEntity> : EntityService<TEntity> where TEntity : ICloudEntity
    {
        EJQueryService _queryService;

        public EJMediaCardService(Tenant tenant, MessageService messageService, EJQueryService queryService) : base(tenant, messageService) => _queryService = queryService;

        public override Task<string> WhereClause => _queryService.EJMediaCardIdWhereClause(TableName);
    }

    public class EJQueryService
    {
        Tenant _tenant;
        public EJQueryService(Tenant tenant) => _tenant = tenant;

        /// <summary>
        /// These are cached per EJQueryService instance and never refreshed, so a later change to
        /// the tenant's cutoff has no effect once a value is resolved.
        /// </summary>
        public long? OldestTransactionNumber { get; set; }
        public long? OldestItemId { get; set; }
        public long? OldestMediaId { get; set; }

        public async Task<string> TransactionNumberWhereClause(string entityName)
        {
            var cutoff = await _tenant.GetHistoricalCutoff();
            OldestTransactionNumber ??= await Repository.EJRepository.GetOldestValidTransactionNumber(_tenant.ConnectionString, cutoff);
            // For example, entityName "T" and an oldest number of 1200 give "T.Transaction_Number
            // >= 1200".
            return $"{entityName}.Transaction_Number >= {OldestTransactionNumber}";
        }
        public async Task<string> EJItemIdWhereClause(string entityName)
        {
            // This reads OldestTransactionNumber.Value, so calling it before
            // TransactionNumberWhereClause has set that number throws InvalidOperationException.
            OldestItemId ??= await Repository.EJRepository.GetOldestValidEJItemId(_tenant.ConnectionString, OldestTransactionNumber.Value);
            return $"{entityName}.ID >= {OldestItemId}";
        }

        public async Task<string> EJMediaCardIdWhereClause(string entityName)
        {
            OldestMediaId ??= await Repository.EJRepository.GetOldestValidEJMediaCardId(_tenant.ConnectionString, OldestTransactionNumber.Value);
            return $"{entityName}.ID >= {OldestMediaId}";
        }
    }
}
