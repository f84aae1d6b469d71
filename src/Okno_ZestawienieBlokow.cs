/*
 * Hosts two WPF controls inside a WinForms window that shares one DaneDoZestawieniaBlokow object
 * between them. After construction, PrzekazObiektZDanymi must be called to hand over that object
 * and subscribe the handlers. The handlers then react to the data object and the column-layout
 * control by resizing, hiding or showing the window. When first shown, the window is reset to its
 * minimum size.
 */
using CAD_ZestawienieBlokow.Dane;
using System;
using System.Windows.Forms;

namespace CAD_ZestawienieBlokow
{
    public partial class Okno_ZestawienieBlokow : Form
    {


        public Okno_ZestawienieBlokow()
        {
            InitializeComponent();          
        }

        /// <summary>
        /// Every call adds another subscription to each event, so calling it twice makes each
        /// handler run twice per event.
        /// </summary>
        public void PrzekazObiektZDanymi(DaneDoZestawieniaBlokow obiektZDanymi)
        {
            ucwpF_ZestawienieBlokow1.BlockListData = obiektZDanymi;
            ucwpF_UkladKolumn1.DDZB = obiektZDanymi;           
            obiektZDanymi.DaneZmieniono += UstawUkladKolumnPoZmianieBloku;
            ucwpF_UkladKolumn1.PokazanoWyniki += WUserControlZUklademKolumPokazanoWyniki;
            ucwpF_UkladKolumn1.ZmianaWariantu += ZmianaSzerokosciOknaPoZmianieWariantuUkladuKolumn;
            ucwpF_UkladKolumn1.UkryjOkno += UKRYJ_OKNO;
            ucwpF_UkladKolumn1.PokazOkno += POKAZ_OKNO;
        }

        /// <summary>
        /// An empty first argument hides the column layout. Any other value shows it, loads column
        /// set "01", hides the preview and export buttons, takes the width from the control and
        /// fixes the height at 600.
        /// </summary>
        private void UstawUkladKolumnPoZmianieBloku(string x, string y )
        {
            if (x == "")
            {
                ucwpF_UkladKolumn1.UstawJakoUkryte();                
            }
            else
            {
                ucwpF_UkladKolumn1.UstawJakoWidoczne();
                ucwpF_UkladKolumn1.UstawKolekcjeKolumn("01");
                ucwpF_UkladKolumn1.UstawWidocznoscPodgladuIPrzyciskowEksportu(false);
                this.Width = ucwpF_UkladKolumn1.DajSzerokosc();
                this.Height = 600;
            }
        }

        /// <summary>
        /// The window height follows the column control once results are shown.
        /// </summary>
        private void WUserControlZUklademKolumPokazanoWyniki(string x, string y)
        {
            this.Height = ucwpF_UkladKolumn1.DajWysokosc();
        }

        /// <summary>
        /// A change of layout variant resizes the window width to fit the control.
        /// </summary>
        private void ZmianaSzerokosciOknaPoZmianieWariantuUkladuKolumn(string x, string y)
        {
            this.Width = ucwpF_UkladKolumn1.DajSzerokosc();
        }

        private void UKRYJ_OKNO(string x, string y)
        {
            this.Hide();
        }

        private void POKAZ_OKNO(string x, string y)
        {
            this.Show();
        }

        private void Okno_ZestawienieBlokow_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets 600 by 200, the same values as the form's MinimumSize, so this is the smallest
        /// outer size allowed.
        /// </summary>
        internal void UstawMinimalnyRozmiarOkna()
        {
            this.Width = 600;
            this.Height = 200;
        }

        /// <summary>
        /// Shown fires after the first display, so the window opens at 600 by 200 whatever the
        /// designer's client size.
        /// </summary>
        private void Okno_ZestawienieBlokow_Shown(object sender, EventArgs e)
        {
            UstawMinimalnyRozmiarOkna();
        }
    }
}
