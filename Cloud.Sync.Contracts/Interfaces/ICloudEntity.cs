namespace Cloud.Sync.Contracts.Interfaces
{
    /// <summary>
    /// Marks a class as an entity that is synced to the cloud: one class is one table.
    /// </summary>
    public interface ICloudEntity
    {
    }
}
