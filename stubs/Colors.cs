// Zastępnik (stand-in) API programu CAD, przestrzeń Gssoft.Gscad.Colors. To nie jest program CAD.
namespace Gssoft.Gscad.Colors
{
    public enum ColorMethod
    {
        ByAci = 195
    }

    public sealed class Color
    {
        private Color(ColorMethod colorMethod, short colorIndex)
        {
            ColorMethod = colorMethod;
            ColorIndex = colorIndex;
        }

        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            return new Color(colorMethod, colorIndex);
        }
    }
}
