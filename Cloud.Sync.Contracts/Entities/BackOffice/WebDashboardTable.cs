/*
 * Holds one dashboard gadget row keyed by GadgetId: a ClerkId, type, name, order, integer size and
 * update interval, chart type, theme, transparency flag and a settings string whose format this
 * type does not define.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class WebDashboardTable : ICloudEntity
{
    [Key]
    public int GadgetId { get; set; }

    public int ClerkId { get; set; }

    public int GadgetType { get; set; }

    public string GadgetName { get; set; }

    public int OrderId { get; set; }

    public int SizeX { get; set; }

    public int SizeY { get; set; }

    public int UpdateInterval { get; set; }

    public string GadgetSettings { get; set; }

    public string ThemeId { get; set; }

    public int ChartType { get; set; }

    public bool IsTransparent { get; set; }
}
