/*
 * Enum of three single-letter codes, each tagged with a DescriptionAttribute naming its operation.
 */
using System.ComponentModel;

namespace Cloud.Sync.Contracts.Payloads
{
    public enum DatabaseOperation
    {
        [Description("Insert")]
        I,

        [Description("Update")]
        U,

        [Description("Delete")]
        D
    }
}
