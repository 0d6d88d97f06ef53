/*
 * Holds an Int16 card type and free-text card info for one row keyed by an Int64 ID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJMediaCardTable : ICloudEntity
    {
        [Key]
        public Int64 ID { get; set; }

        public Int16 CardType { get; set; }

        public String CardInfo { get; set; }

    }
}
