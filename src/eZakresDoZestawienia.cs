namespace CAD_ZestawienieBlokow
{
    /// <summary>
    /// Set to Fragment for the preselection and CalyRysunek for model space.
    /// </summary>
    public enum eZakresDoZestawienia
    {
        CalyRysunek,
        Fragment
    }
}
