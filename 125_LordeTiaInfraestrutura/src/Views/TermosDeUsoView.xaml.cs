/*
 * Code-behind for a WPF user control whose markup InitializeComponent loads.
 */
using System.Windows.Controls;

namespace LordeTia.Infraestrutura.Views
{
    public partial class TermosDeUsoView : UserControl
    {
        public TermosDeUsoView()
        {
            InitializeComponent();
        }
    }
}
