/*
 * Mirrors image rows to S3 as they are staged for sync. AssetEntityService splits each batch of
 * changes into deletions and uploads and hands both to ImageS3SyncService in one call. The
 * concrete services only choose which column names the stored object and which holds its bytes.
 */
using Cloud.Sync.Contracts.Entities.BackOffice;
using Cloud.Sync.Contracts.Interfaces;
using Cloud.Sync.Contracts.Payloads;
using System.Data;

namespace Cloud.Sync.Core.Service.Image
{
    public abstract class AssetEntityService<TAssetEntity> : EntityService<TAssetEntity> where TAssetEntity : ICloudEntity
    {
        ImageS3SyncService _imageSyncService;

        protected abstract string AssetName(TAssetEntity entity);
        protected abstract byte[] AssetData(TAssetEntity entity);

        protected AssetEntityService(Tenant tenant, MessageService messageService, ImageS3SyncService imageSyncService) : base(tenant, messageService) =>
            _imageSyncService = imageSyncService;

        /// <summary>
        /// Failures are logged and not rethrown, so a storage error does not stop the batch from
        /// being staged. For example, Insert A, Delete B and Update C yield deletes [B] and uploads
        /// [(A, data), (C, data)].
        /// </summary>
        protected override async Task StagingHookAsync(IEnumerable<EntityChange<TAssetEntity>> entityChanges)
        {
            try
            {
                // Both queries are deferred, so AssetName and AssetData run only when UploadDelete
                // enumerates them, which is still inside the try.
                var deletes = entityChanges
                    .Where(ec => ec.Operation == DatabaseOperation.Delete)
                    .Select(ec => AssetName(ec.Entity));
                var uploads = entityChanges
                    .Where(ec => ec.Operation != DatabaseOperation.Delete)
                    .Select(ec => (AssetName(ec.Entity), AssetData(ec.Entity)));
                await _imageSyncService.UploadDelete(deletes, uploads);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error uploading/deleting images");
            }
        }
    }

    public class ImageTableEntityService : AssetEntityService<ImageTable>
    {
        public ImageTableEntityService(Tenant tenant, MessageService messageService, ImageS3SyncService imageSyncService) : base(tenant, messageService, imageSyncService)
        {
        }

        protected override string AssetName(ImageTable entity) => entity.ImageName;

        protected override byte[] AssetData(ImageTable entity) => entity.ImageData;
    }

    public class MPRSImageEntityService : AssetEntityService<MPRSImages>
    {
        public MPRSImageEntityService(Tenant tenant, MessageService messageService, ImageS3SyncService imageSyncService) : base(tenant, messageService, imageSyncService)
        {
        }

        /// <summary>
        /// The Description column serves as the object name, so images that share a description map
        /// to the same name.
        /// </summary>
        protected override string AssetName(MPRSImages entity) => entity.Description;

        protected override byte[] AssetData(MPRSImages entity) => entity.ImageData;
    }
}
