// Stand-in for WPF's System.Windows.MessageBox, which does not run here: shows the same text and
// caption with Windows Forms' MessageBox.
namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageBoxText, string caption)
        {
            System.Windows.Forms.MessageBox.Show(messageBoxText, caption);
        }
    }
}
