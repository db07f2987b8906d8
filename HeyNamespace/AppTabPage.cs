using System.Windows.Forms;

namespace HeyNamespace
{
    /// <summary>
    /// A tab page of the main window.
    /// </summary>
    public class AppTabPage : TabPage
    {
        public AppTabPage(string text) : base(text)
        {
        }
    }
}
