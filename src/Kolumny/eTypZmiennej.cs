namespace CAD_ZestawienieBlokow.Kolumny
{
    /// <summary>
    /// Three members numbered 0 to 2; an unset value is Int.
    /// </summary>
    public enum eTypZmiennej { Int, String, Double }
}
