// Stand-in for Nevron.GraphicsCore: the geometry, colour, fill and chart style values the project
// passes around; they hold what they are given.
using System.Drawing;

namespace Nevron.GraphicsCore
{
    public struct NSize
    {
        public float Width;
        public float Height;

        public NSize(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }

    public struct NPoint
    {
        public int X;
        public int Y;

        public NPoint(Point point)
        {
            X = point.X;
            Y = point.Y;
        }
    }

    /// <summary>
    /// Integer rectangle; InclusiveContains counts the right and bottom edges as inside.
    /// </summary>
    public struct NRectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public NRectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public NRectangle(Rectangle rectangle) : this(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height)
        {
        }

        public Rectangle ToRectangle()
        {
            return new Rectangle(X, Y, Width, Height);
        }

        public bool InclusiveContains(int x, int y)
        {
            return x >= X && x <= X + Width && y >= Y && y <= Y + Height;
        }
    }

    public struct NColor
    {
        public Color Color;

        public NColor(Color color)
        {
            Color = color;
        }
    }

    public struct NArgbColor
    {
        public Color Color;

        public NArgbColor(byte a, byte r, byte g, byte b)
        {
            Color = Color.FromArgb(a, r, g, b);
        }

        public static implicit operator NColor(NArgbColor color)
        {
            return new NColor(color.Color);
        }
    }

    public class NFillStyle
    {
    }

    public class NColorFillStyle : NFillStyle
    {
        public Color Color;

        public NColorFillStyle(Color color)
        {
            Color = color;
        }

        public NColorFillStyle(NColor color) : this(color.Color)
        {
        }
    }

    [System.Flags]
    public enum FontStyleEx
    {
        Regular = 0,
        Bold = 1
    }

    public enum PredefinedProjection
    {
    }

    public enum PredefinedLightModel
    {
    }

    public struct NLength
    {
        public float Value;

        public NLength(float value)
        {
            Value = value;
        }
    }

    public class NFontStyle
    {
        public Font Font;

        public NFontStyle(string name, float size, FontStyle style)
        {
            Font = new Font(name, size, style);
        }
    }

    public struct NSizeL
    {
        public int Width;
        public int Height;

        public NSizeL(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public struct NPointL
    {
        public int X;
        public int Y;

        public NPointL(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public class NStandardFrameStyle
    {
        public NLength InnerBorderWidth { get; set; }
    }
}
