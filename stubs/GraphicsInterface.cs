// Zastępnik (stand-in) API programu CAD, przestrzeń Gssoft.Gscad.GraphicsInterface. To nie jest
// program CAD: nic tu nie jest rysowane na ekranie.
using Gssoft.Gscad.DatabaseServices;
using Gssoft.Gscad.Runtime;

namespace Gssoft.Gscad.GraphicsInterface
{
    /// <summary>
    /// Wszystko, co da się wyświetlić; obiekt bazy rysunku zna swój identyfikator.
    /// </summary>
    public abstract class Drawable : RXObject
    {
        public ObjectId Id { get; internal set; }
    }
}
