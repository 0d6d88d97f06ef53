/*
 * Syncs the terminal table without database change tracking. Tracking is switched off on the
 * table, yet IsChangeTracking is set, so SyncService still schedules it. Changes come from a
 * custom procedure, read in chunks from LastSync up to the new version.
 */
using Cloud.Sync.Contracts.Entities.BackOffice;
using Cloud.Sync.Contracts.Payloads;
using Cloud.Sync.Core.Helpers;
using Cloud.Sync.Core.Repository;

namespace Cloud.Sync.Core.Service
{
    public class TerminalTableService : EntityService<TerminalTable>
    {
        /// <summary>
        /// This makes SyncService check the table on every due pass, even when its version already
        /// equals the current one.
        /// </summary>
        public override bool AlwaysCheckSync => true;
        public TerminalTableService(Tenant tenant, MessageService messageService) : base(tenant, messageService)
        {
        }

        protected override async Task SetupChangeTracking(bool isChangeTracking)
        {
            await ChangeTrackingRepository.DisableTableChangeTracking(Tenant.ConnectionString, TableName, logger);
            IsChangeTracking = true;
        }

        protected override async Task CreateChangesProcedure() =>
            await TerminalRepository.CreateChangesProcedure(Tenant.ConnectionString, TableName, ChangesProcedureName);

        protected override IAsyncEnumerable<IEnumerable<EntityChange<TerminalTable>>> GetChangesReader(long newSyncVersion) =>
            TerminalRepository.GetChangesReader(Tenant.ConnectionString, ChangesProcedureName, newSyncVersion, LastSync, ChunkSize);
    }
}
