// Stand-in for Syncfusion's WPF NavigationDrawer item: WPF does not run here, and app_data only
// constructs these drawer entries, so the class has no members.
namespace Syncfusion.UI.Xaml.NavigationDrawer
{
    public class NavigationItem
    {
    }
}
