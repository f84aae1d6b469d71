/*
 * Declares a class holding one private integer field set to 1.
 */
namespace CAD_ZestawienieBlokow
{
    public class IntegerHolder
    {
        int i = 1;
    }
    
}
