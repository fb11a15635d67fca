using System.Windows.Controls;

namespace Otus.Modulo.Menus.Views
{
    /// <summary>
    /// Interaction logic for BarraTituloView.xaml
    /// </summary>
    public partial class BarraTituloView : UserControl
    {
        /// <summary>
        /// View content is defined in the XAML.
        /// </summary>
        public BarraTituloView()
        {
            InitializeComponent();
        }
    }
}
