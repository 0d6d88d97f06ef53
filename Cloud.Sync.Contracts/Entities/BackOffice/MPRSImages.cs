/*
 * Carries one image record keyed by ImageID. The raw bytes in ImageData sit beside width, height,
 * description and type, and the nullable ImageChangeDate may be absent.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MPRSImages : ICloudEntity
    {
        [Key]
        public int ImageID { get; set; }
        public string Description { get; set; }
        public int ImageWidth { get; set; }
        public int ImageHeight { get; set; }
        public byte[] ImageData { get; set; }
        public DateTime? ImageChangeDate { get; set; }
        public short Type { get; set; }
    }
}
