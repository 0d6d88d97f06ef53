/*
 * Wraps a batch of changes for one ICloudEntity type. Metadata gives the earliest and latest
 * change versions, and each EntityChange pairs one entity with its version numbers, operation, and
 * raw column and context bytes.
 */
using Cloud.Sync.Contracts.Entities.TableTracking;
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.Collections.Generic;

namespace Cloud.Sync.Contracts.Payloads
{
    public class Payload<TEntity> where TEntity : ICloudEntity
    {
        public Metadata Metadata { get; set; }
        public List<EntityChange<TEntity>> Changes { get; set; }
    }

    public class Metadata
    {
        public long EarliestChangeVersion { get; set; }
        public long LatestChangeVersion { get; set; }
    }

    public class EntityChange<TEntity> where TEntity : ICloudEntity
    {
        public long ChangeVersion { get; set; }
        /// <summary>
        /// CreateVersion is nullable, so a change can carry no creation version.
        /// </summary>
        public long? CreateVersion { get; set; }
        public DatabaseOperation Operation { get; set; }
        /// <summary>
        /// Both byte arrays start as empty arrays, so readers see zero length rather than null
        /// unless something assigns null.
        /// </summary>
        public byte[] ChangeColumns { get; set; } = Array.Empty<byte>();
        public byte[] ChangeContext { get; set; } = Array.Empty<byte>();
        public TEntity Entity { get; set; }
    }
}
