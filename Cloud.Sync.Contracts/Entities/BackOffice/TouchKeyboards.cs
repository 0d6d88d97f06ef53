/*
 * A touch keyboard definition. It holds the size and mode, home layout, lock and location text,
 * and the button grid dimensions. It also holds the visibility and placement of the sales grid,
 * fixed keys and number pad, plus colour, theme, border options and an extended settings string.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TouchKeyboards : ICloudEntity
    {
        [Key]
        public int KeyboardID { get; set; }
        public string KeyboardName { get; set; }
        public short KeyboardWidth { get; set; }
        public short KeyboardHeight { get; set; }
        public short SalesGridSize { get; set; }
        public short KeyboardMode { get; set; }
        public DateTime? LastChangedDate { get; set; }
        /// <summary>
        /// HomeLayoutID is a non-nullable int, so every keyboard row holds a layout number, 0 if it
        /// was never set.
        /// </summary>
        public int HomeLayoutID { get; set; }
        public bool SalesGridRight { get; set; }
        public string ClearCategories { get; set; }
        public string LockedBy { get; set; }
        public string Locations { get; set; }
        public short ButtonsAcross { get; set; }
        public short ButtonsDown { get; set; }
        public bool SalesGridVisible { get; set; }
        public bool FixedKeysVisible { get; set; }
        public bool NumPadVisible { get; set; }
        /// <summary>
        /// Each panel is placed by X, Y, W and H shorts, so each coordinate is limited to the short
        /// range, at most 32767.
        /// </summary>
        public short SalesGridX { get; set; }
        public short SalesGridY { get; set; }
        public short SalesGridW { get; set; }
        public short SalesGridH { get; set; }
        public short FixedKeysX { get; set; }
        public short FixedKeysY { get; set; }
        public short FixedKeysW { get; set; }
        public short FixedKeysH { get; set; }
        public short NumPadX { get; set; }
        public short NumPadY { get; set; }
        public short NumPadW { get; set; }
        public short NumPadH { get; set; }
        public bool HideTools { get; set; }
        /// <summary>
        /// The background colour is held as an int rather than as a colour type.
        /// </summary>
        public int BackColor { get; set; }
        public bool DisableButtonEffects { get; set; }
        public string DefaultMessage { get; set; }
        public int Theme { get; set; }
        /// <summary>
        /// DisableSalesGrid is a short, while SalesGridVisible is a bool, so the two grid flags use
        /// different types.
        /// </summary>
        public short DisableSalesGrid { get; set; }
        public bool UseGradients { get; set; }
        public short ButtonBorders { get; set; }
        public short OtherBorders { get; set; }
        public string ExtendedSettings { get; set; }
    }
}
