namespace CAD_ZestawienieBlokow.Kolumny
{
    /// <summary>
    /// Three members; Lp has value 0 and is the default.
    /// </summary>
    public enum eTypDanychWKolumnie { Lp, Atrybut, Formula };
}
