using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace WelbeTix.Controls
{
    public sealed partial class MainControl : UserControl
    {
        public MainControl()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, which loads the visual states. Passing false applies
            // HistoryState at once, with no transition animation.
            VisualStateManager.GoToState(this, "HistoryState",false);
        }
    }
}
