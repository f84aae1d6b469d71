/*
 * Sixteen identifiers K1 to K16 numbered from 1, so the default value 0 matches none of them.
 */
namespace CAD_ZestawienieBlokow.Kolumny
{
    public enum eIDKolumny
    {
        K1 = 1,
        K2 = 2,
        K3 = 3,
        K4 = 4,
        K5 = 5,
        K6 = 6,
        K7 = 7,
        K8 = 8,
        K9 = 9,
        K10 = 10,
        K11 = 11,
        K12 = 12,
        K13 = 13,
        K14 = 14,
        K15 = 15,
        K16 = 16
    }
}
