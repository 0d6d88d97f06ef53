/*
 * One button on a keyboard's fixed key area, keyed by KeyboardID together with KeyPos. It holds
 * the caption, colours and font, the link type and ID, post-press event and layout, a value and
 * shortcut, and program and argument text. It also holds the span, cash drawer, image, payment
 * fees and limits, a discount, language bytes and security settings.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TouchKeysFixed : ICloudEntity
    {
        [Key]
        public int KeyboardID { get; set; }
        /// <summary>
        /// KeyPos is a short, so positions are limited to the short range.
        /// </summary>
        [Key]
        public short KeyPos { get; set; }
        public string Caption { get; set; }
        public int BackColor { get; set; }
        public int ForeColor { get; set; }
        public float FontSize { get; set; }
        public bool FontBold { get; set; }
        public short LinkType { get; set; }
        /// <summary>
        /// LinkType and LinkID are independent columns. This class does not tie a type to a valid
        /// ID.
        /// </summary>
        public int LinkID { get; set; }
        public short PostEvent { get; set; }
        public int PostLayout { get; set; }
        public string Settings { get; set; }
        public decimal Value { get; set; }
        public int Shortcut { get; set; }
        public string PostLinks { get; set; }
        public string JournalEntry { get; set; }
        public string ProgramFile { get; set; }
        public string Arguments { get; set; }
        public short RowsSpanned { get; set; }
        public short ColumnsSpanned { get; set; }
        public short CashDrawer { get; set; }
        public string ImageName { get; set; }
        public bool GradientFill { get; set; }
        public double MerchantFees { get; set; }
        public int FixedAccount { get; set; }
        public double EFTMinAmount { get; set; }
        public bool OverTender { get; set; }
        public string ReorderCategories { get; set; }
        public bool HideCaption { get; set; }
        public string HideCaptionText { get; set; }
        public string ReasonGroupName { get; set; }
        public int Discount { get; set; }
        /// <summary>
        /// Languages is raw bytes, so its layout is defined outside this class.
        /// </summary>
        public byte[] Languages { get; set; }
        public int ButtonPassword { get; set; }
        public string TTClearItemsSecurityGroup { get; set; }
        /// <summary>
        /// The columns match TouchKeysFree except for the first key, which is KeyboardID here and
        /// LayoutID there.
        /// </summary>
        public string Extras { get; set; }
    }
}
