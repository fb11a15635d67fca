/*
 * Code-behind for the micro-terminal screen; it only loads the content defined in XAML.
 */
using System.Windows.Controls;

namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.Views
{
    public partial class MicroTerminalServiceView : UserControl
    {
        public MicroTerminalServiceView()
        {
            InitializeComponent();
        }
    }
}
