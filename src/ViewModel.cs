/*
 * Declares an empty public class with no members, state or behaviour.
 */
namespace SDDCHub
{
    public class ViewModel
    {
    }
}
