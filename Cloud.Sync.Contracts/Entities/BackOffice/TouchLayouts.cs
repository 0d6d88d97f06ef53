/*
 * A layout definition keyed by LayoutID. It holds the name, width and height, sales grid size,
 * mode, image name, a hide-sales-grid short and a layout type.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TouchLayouts : ICloudEntity
    {
        [Key]
        public int LayoutID { get; set; }
        public string LayoutName { get; set; }
        /// <summary>
        /// The size and mode fields have the same names and types as those on TouchKeyboards.
        /// </summary>
        public short KeyboardWidth { get; set; }
        public short KeyboardHeight { get; set; }
        public short SalesGridSize { get; set; }
        public short KeyboardMode { get; set; }
        public string LayoutImage { get; set; }
        public short HideSalesGrid { get; set; }
        public short LayoutType { get; set; }
    }
}
