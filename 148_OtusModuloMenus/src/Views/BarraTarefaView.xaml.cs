using System.Windows.Controls;

namespace Otus.Modulo.Menus.Views
{
    /// <summary>
    /// Interaction logic for BarraTarefaView.xaml
    /// </summary>
    public partial class BarraTarefaView : UserControl
    {
        /// <summary>
        /// View content is defined in the XAML.
        /// </summary>
        public BarraTarefaView()
        {
            InitializeComponent();
        }
    }
}
