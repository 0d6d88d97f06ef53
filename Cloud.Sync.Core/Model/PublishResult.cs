namespace Cloud.Sync.Core.Model;

/// <summary>
/// One published staging and whether the broker confirmed it.
/// </summary>
public class PublishResult(long stagingId)
{
    public long StagingId { get; } = stagingId;

    public bool Confirmed { get; set; }
}
