/*
 * Three regions with explicit numeric values that stay fixed if members are reordered.
 */
namespace Cloud.Sync.Core.Model;

public enum Region
{
    Australia = 0,
    UnitedKingdom = 1,
    Europe = 2
}
