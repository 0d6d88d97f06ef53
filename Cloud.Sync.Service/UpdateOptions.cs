/*
 * Holds the onboarding URL, which defaults to an empty string rather than null.
 */
namespace Cloud.Sync.Service;

public class UpdateOptions
{
    public string OnboardURL { get; set; } = string.Empty;
}
