/*
 * Declares an empty public class with no members, fields or methods.
 */
namespace SDDCHub
{
    public class vspheremob
    {
    }
}
