/*
 * Holds the list of tenant settings, which starts empty rather than null when nothing sets it.
 */
using Cloud.Sync.Core.Model;

namespace Cloud.Sync.Service;

public class TenantOptions
{
    public List<TenantSettings> Tenants { get; set; } = [];
}
