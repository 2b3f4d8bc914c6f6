// Stand-in for Nevron.UI.WinForm.Controls (containers and styling): palettes and fill settings
// are stored; the controls are plain WinForms containers that paint simply.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
    using Graphics = System.Drawing.Graphics;

    #region Enums

    public enum ColorScheme { Custom }
    public enum FillStyle { Solid, Solid_Color, Gradient }
    public enum TextureMode { Stretch, MotifScale, Tile, Tiled }
    public enum ShadowStyle { None, Flat, Solid }
    public enum PaletteInheritance { Default, Custom, Inherit, None, System }
    public enum TabAlign { Top, Bottom, Left }
    public enum PredefinedPopupStyle { Balloon }
    public enum PopupAnimation { Sliding }
    public enum PopupAnimationDirection { Left }
    public enum RoundingEdges { All }

    #endregion

    #region Palette and render settings

    /// <summary>
    /// Colour set of a control; stored only.
    /// </summary>
    public class NPalette
    {
        public ColorScheme Scheme { get; set; }
        public ColorScheme BaseScheme { get; set; }
        public BlendStyle BlendStyle { get; set; }
        public Color Border { get; set; } = SystemColors.ControlDark;
        public Color Caption { get; set; } = SystemColors.ActiveCaption;
        public Color CaptionText { get; set; } = SystemColors.ActiveCaptionText;
        public Color CheckedDark { get; set; } = SystemColors.Highlight;
        public Color CheckedLight { get; set; } = SystemColors.ControlLight;
        public Color Control { get; set; } = SystemColors.Control;
        public Color ControlBorder { get; set; } = SystemColors.ControlDark;
        public Color ControlDark { get; set; } = SystemColors.ControlDark;
        public Color ControlLight { get; set; } = SystemColors.ControlLight;
        public Color ControlText { get; set; } = SystemColors.ControlText;
        public Color Highlight { get; set; } = SystemColors.Highlight;
        public Color HighlightDark { get; set; } = SystemColors.Highlight;
        public Color HighlightLight { get; set; } = SystemColors.ControlLight;
        public Color HighlightText { get; set; } = SystemColors.HighlightText;
        public Color Menu { get; set; } = SystemColors.Menu;
        public Color PressedDark { get; set; } = SystemColors.ControlDark;
        public Color PressedLight { get; set; } = SystemColors.ControlLight;
        public Color SelectedBorder { get; set; } = SystemColors.Highlight;
        public Color Window { get; set; } = SystemColors.Window;
    }

    public class NRenderInfo
    {
        public bool Draw { get; set; } = true;
        public Color Color { get; set; } = Color.Empty;
        public SmoothingMode SmoothingMode { get; set; }
    }

    public class NFillInfo : NRenderInfo
    {
        public FillStyle FillStyle { get; set; }
        public HatchStyle HatchStyle { get; set; }
        public float SigmaFocus { get; set; }
        public TextureMode TextureMode { get; set; }
        public Color Gradient1 { get; set; }
        public Color Gradient2 { get; set; }
        public float GradientAngle { get; set; }
    }

    public class NShadowInfo : NRenderInfo
    {
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public ShadowStyle Style { get; set; }
    }

    public class NItemStyle
    {
        public NThemeFontInfo FontInfo { get; set; }
        public NColorFillStyle TextFillStyle { get; set; }
        public TextRenderMode TextRenderMode { get; set; }
    }

    /// <summary>
    /// Header or footer band of a grouper.
    /// </summary>
    public class NGrouperItem
    {
        public string Text { get; set; } = string.Empty;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public ContentAlignment ContentAlign { get; set; } = ContentAlignment.MiddleLeft;
        public NSize ImageSize { get; set; }
        public NPadding Padding { get; set; }
        public NSize MinimumSize { get; set; }
        public NItemStyle Style { get; } = new NItemStyle();
    }

    public static class NUIManager
    {
        /// <summary>
        /// Palettes are stored, not drawn, so there is nothing to apply.
        /// </summary>
        public static void ApplyPalette(Control control)
        {
        }
    }

    #endregion

    #region Containers and controls

    /// <summary>
    /// Container with a captioned header band (and an optional footer band) around its children.
    /// </summary>
    public class NGrouper : Panel, ISupportInitialize
    {
        public NFillInfo FillInfo { get; } = new NFillInfo();
        public NFillInfo HeaderFillInfo { get; } = new NFillInfo();
        public NRenderInfo StrokeInfo { get; } = new NRenderInfo();
        public NRenderInfo HeaderStrokeInfo { get; } = new NRenderInfo();
        public NShadowInfo ShadowInfo { get; } = new NShadowInfo();
        public NGrouperItem HeaderItem { get; } = new NGrouperItem();
        public NGrouperItem FooterItem { get; } = new NGrouperItem();
        public NPalette Palette { get; } = new NPalette();
        public PaletteInheritance PaletteInheritance { get; set; }

        public NGrouper()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private int BandHeight(NGrouperItem item)
        {
            return item.Visible ? Math.Max(Font.Height + item.Padding.Top + item.Padding.Bottom, (int)item.MinimumSize.Height) : 0;
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                int top = BandHeight(HeaderItem);
                return new Rectangle(0, top, ClientSize.Width, Math.Max(0, ClientSize.Height - top - BandHeight(FooterItem)));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (FillInfo.Color != Color.Empty)
                using (Brush brush = new SolidBrush(FillInfo.Color))
                    e.Graphics.FillRectangle(brush, DisplayRectangle);
            PaintBand(e.Graphics, HeaderItem, new Rectangle(0, 0, ClientSize.Width, BandHeight(HeaderItem)));
            PaintBand(e.Graphics, FooterItem, new Rectangle(0, ClientSize.Height - BandHeight(FooterItem), ClientSize.Width, BandHeight(FooterItem)));
            if (StrokeInfo.Draw)
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        private void PaintBand(Graphics graphics, NGrouperItem item, Rectangle band)
        {
            if (band.Height <= 0)
                return;
            using (Brush brush = new SolidBrush(HeaderFillInfo.Color != Color.Empty ? HeaderFillInfo.Color : SystemColors.ControlLight))
                graphics.FillRectangle(brush, band);
            Font font = item.Style.FontInfo != null ? item.Style.FontInfo.Font : Font;
            Color colour = item.Style.TextFillStyle != null ? item.Style.TextFillStyle.Color : ForeColor;
            band = new Rectangle(band.X + item.Padding.Left, band.Y, band.Width - item.Padding.Left - item.Padding.Right, band.Height);
            TextRenderer.DrawText(graphics, item.Text, font, band, colour, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>
    /// Tab control raising SelectedTabChanged and Load; tabs on the left or bottom as TabAlign says.
    /// </summary>
    public class NTabControl : TabControl
    {
        private TabAlign tabAlign;

        public NPalette Palette { get; } = new NPalette();
        public PaletteInheritance PaletteInheritance { get; set; }
        public bool Selectable { get; set; } = true;
        public bool ShowFocusRect { get; set; }
        public int TabBorderPadding { get; set; }
        public int TabHeightPadding { get; set; }
        public int TabCurveWidth { get; set; }
        public bool CloseTabOnMiddleClick { get; set; }
        public TextOrientation TextOrientation { get; set; }

        public event EventHandler SelectedTabChanged;
        public event EventHandler Load;

        public TabAlign TabAlign
        {
            get { return tabAlign; }
            set
            {
                tabAlign = value;
                Alignment = value == TabAlign.Left ? TabAlignment.Left : value == TabAlign.Bottom ? TabAlignment.Bottom : TabAlignment.Top;
            }
        }

        /// <summary>
        /// Space kept free inside the control (the WinForms tab padding is a Point, this is not).
        /// </summary>
        public new Padding Padding
        {
            get { return ((Control)this).Padding; }
            set { ((Control)this).Padding = value; }
        }

        public new NTabPage SelectedTab
        {
            get { return base.SelectedTab as NTabPage; }
            set { base.SelectedTab = value; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Load?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedTabChanged?.Invoke(this, e);
        }
    }

    public class NTabPage : TabPage
    {
    }

    public class NSplitter : Splitter
    {
        public GripperStyle GripperStyle { get; set; }
    }

    /// <summary>
    /// A line along the control's long side.
    /// </summary>
    public class NLineControl : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Width >= Height)
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height / 2, Width, Height / 2);
            else
                e.Graphics.DrawLine(SystemPens.ControlDark, Width / 2, 0, Width / 2, Height);
        }
    }

    public class NStatusBarPanel
    {
        public string Text { get; set; }
    }

    public class NNumericUpDown : NumericUpDown
    {
        public NPalette Palette { get; } = new NPalette();
        public PaletteInheritance PaletteInheritance { get; set; }
    }

    public class NPopupContent
    {
        public Image Image { get; set; }
        public NSize ImageSize { get; set; }
        public NPadding TextMargins { get; set; }
    }

    /// <summary>
    /// Notification popup settings; stored only.
    /// </summary>
    public class NPopupNotify : Component
    {
        public PredefinedPopupStyle PredefinedStyle { get; set; }
        public PopupAnimation Animation { get; set; }
        public PopupAnimationDirection AnimationDirection { get; set; }
        public int AnimationInterval { get; set; }
        public int AnimationSteps { get; set; }
        public bool AutoHide { get; set; }
        public NPopupContent Content { get; } = new NPopupContent();
        public Font Font { get; set; }
        public bool FullOpacityOnMouseOver { get; set; }
        public bool Moveable { get; set; }
        public int Opacity { get; set; }
        public bool OptionsButton { get; set; }
        public bool VisibleOnMouseOver { get; set; }
        public int VisibleSpan { get; set; }
        public NPalette Palette { get; } = new NPalette();
    }

    /// <summary>
    /// Rounded rectangle background of a tooltip.
    /// </summary>
    public class NRectShape
    {
        public NRectShape(SmoothingMode smoothingMode, NSize cornerSize, NPadding padding, object strokeStyle, NColorFillStyle fillStyle, object shadowStyle, int strokeWidth, RoundingEdges roundingEdges)
        {
            FillStyle = fillStyle;
        }

        public NColorFillStyle FillStyle { get; private set; }
    }

    public class NTooltipInfo
    {
        public NRectShape Background { get; set; }
        public int VisibleDuration { get; set; }
        public string CaptionText { get; set; }
        public Image ContentImage { get; set; }
        public string ContentText { get; set; }
        public Image FooterImage { get; set; }
        public string FooterText { get; set; }
        public TextRenderMode ContentTextRenderMode { get; set; }
    }

    /// <summary>
    /// Shows tooltip texts (markup tags removed) in a WinForms tooltip beside the control.
    /// </summary>
    public class NTooltipController
    {
        public static readonly NTooltipController Instance = new NTooltipController();

        private readonly ToolTip toolTip = new ToolTip();

        public void Display(Control control, NTooltipInfo info)
        {
            string text = string.Join(Environment.NewLine, new[] { info.ContentText, info.FooterText });
            text = Regex.Replace(text.Replace("<br/>", Environment.NewLine), "<[^>]+>", string.Empty).Trim();
            toolTip.ToolTipTitle = Regex.Replace(info.CaptionText ?? string.Empty, "<[^>]+>", string.Empty);
            toolTip.Show(text, control, 0, control.Height, info.VisibleDuration > 0 ? info.VisibleDuration : 5000);
        }
    }

    #endregion
}
