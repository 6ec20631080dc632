/*
 * Declares an empty public class that holds no state and does nothing.
 */
namespace SDDCHub
{
    public class ops_handler
    {
    }
}
