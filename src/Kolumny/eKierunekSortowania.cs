namespace CAD_ZestawienieBlokow.Kolumny
{
    /// <summary>
    /// Two members; Rosnacy has value 0, so an unset field holds it.
    /// </summary>
    public enum eKierunekSortowania { Rosnacy, Malejacy };
}
