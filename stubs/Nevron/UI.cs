// Stand-in for Nevron.UI: padding, theme font and the option enums the project uses.
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.UI
{
    public struct NPadding
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public NPadding(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class NThemeFontInfo
    {
        public NThemeFontInfo(string name, float size, FontStyleEx style)
        {
            Font = new Font(name, size, (style & FontStyleEx.Bold) != 0 ? FontStyle.Bold : FontStyle.Regular);
        }

        public Font Font { get; private set; }
    }

    public enum TextRenderMode { Default, Antialiased, Flat, GDI, Gdi, Normal, Rich, Simple }

    public enum TextOrientation { Horizontal, VerticalBottomToTop }

    public enum BlendStyle { Gradient, Solid }

    public enum GripperStyle { Dots, GripTinyDots, Lines, Text }

    public enum CommonStringOptions { Contains, EndsWith, Equals, NotContains, NotEndsWith, NotEquals, NotStartsWith, StartsWith }

    /// <summary>
    /// The project names several options in two ways; both names of a pair share one value.
    /// </summary>
    public enum CommonNumericOptions
    {
        Equals = 0,
        Equal = 0,
        NotEqual = 1,
        Different = 1,
        LessThan = 2,
        GreaterThan = 3,
        MoreThan = 3,
        Between = 4,
        GreaterThanEqual = 5,
        LessThanEqual = 6
    }
}
