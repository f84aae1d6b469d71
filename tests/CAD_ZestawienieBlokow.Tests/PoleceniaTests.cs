/*
 * Checks the command that lists the selection made before it: each preselected object gives one
 * line of three dots and its full type name, and a drawing with nothing preselected ends the
 * output with the selection status Error.
 */
using System.Linq;
using Xunit;

namespace CAD_ZestawienieBlokow.Tests
{
    public class PoleceniaTests : Rysunek
    {
        [Fact]
        public void LiPS_wypisuje_kazdy_zaznaczony_obiekt_albo_status_wyboru()
        {
            Otworz("*ZAWOR; 10,20; DN=50", "ZAWOR; 30,20; DN=80", "*POMPA; 0,0");
            CAD_Polecenia.ListPreSelected();
            Assert.Equal(new[] { "...Gssoft.Gscad.DatabaseServices.BlockReference", "...Gssoft.Gscad.DatabaseServices.BlockReference" },
                LiniaPolecen.ToString().Split('\n').Where(l => l != ""));

            Otworz("ZAWOR; 10,20; DN=50");
            CAD_Polecenia.ListPreSelected();
            Assert.EndsWith("\n...SelectionResult.Status=Error", LiniaPolecen.ToString());
        }
    }
}
