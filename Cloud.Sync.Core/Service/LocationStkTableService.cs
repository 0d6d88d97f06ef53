/*
 * Reads LocationStkTable changes through a stored procedure created by LocationStkRepository, in
 * chunks of 100000 rows, and is marked to sync even when nothing is flagged as changed.
 */
using Cloud.Sync.Contracts.Entities.BackOffice;
using Cloud.Sync.Contracts.Payloads;
using Cloud.Sync.Core.Repository;

namespace Cloud.Sync.Core.Service;

public class LocationStkTableService(Tenant tenant, MessageService messageService) : EntityService<LocationStkTable>(tenant, messageService)
{
	protected override int DefaultChunkSize { get; } = 100000;

	/// <summary> Always sync entire data, even when IsChanged is false </summary>
	public override bool AlwaysCheckSync { get; } = true;

	/// <summary>
	/// The argument is not used: change tracking on the table is turned off, and the flag is set to
	/// true whatever was passed.
	/// </summary>
	protected override async Task SetupChangeTracking(bool isChangeTracking)
	{
		await ChangeTrackingRepository.DisableTableChangeTracking(Tenant.ConnectionString, TableName, logger);
		IsChangeTracking = true;
	}

	protected override async Task CreateChangesProcedure()
	{
		await LocationStkRepository.CreateChangesProcedure(Tenant.ConnectionString, TableName, ChangesProcedureName);
	}

    protected override IAsyncEnumerable<IEnumerable<EntityChange<LocationStkTable>>> GetChangesReader(long newSyncVersion)
	{
		return LocationStkRepository.GetChangesReader(Tenant.ConnectionString, ChangesProcedureName, newSyncVersion, LastSync, ChunkSize);
	}
}
