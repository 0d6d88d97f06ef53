/*
 * Carries one named image: the string ImageName is the key, ImageData holds raw bytes, and
 * LastChangedDate may be null.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ImageTable : ICloudEntity
    {
        [Key]
        public string ImageName { get; set; }

        public byte[] ImageData { get; set; }

        public DateTime? LastChangedDate { get; set; }
    }
}
