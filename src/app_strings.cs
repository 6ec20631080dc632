/// <summary>
/// Maps a label key and a product key to display text; only the address prompt for four products is
/// defined, and every other pair gives an empty string.
/// </summary>
public static class app_strings
{
    /// <summary>
    /// Matching is exact and case-sensitive, and null arguments match no case.
    /// </summary>
    public static string text(string label, string product)
    {
        switch (label)
        {
            case "ipaddress_label":
                switch (product)
                {
                    case "vSphere_MOB":
                        return "vCenter Server hostname/IP address";
                    case "vSphere_net":
                        return "vSphere client hostname/IP address";
                    case "vSan":
                        return "vCenter server hostname/IP address";
                    case "nsx":
                        return "NSX manager hostname/IP address";
                }
                break;
            case "":
                return "";
        }
        return "";
    }
}
