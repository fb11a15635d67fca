/*
 * Code-behind for the delivery-registration form view registered for navigation; it only loads its
 * XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ControlesEntrega.Views
{
    /// <summary>
    /// Interaction logic for RegistroEntregaFichaView.xaml
    /// </summary>
    public partial class RegistroEntregaFichaView : UserControl
    {
        public RegistroEntregaFichaView()
        {
            InitializeComponent();
        }
    }
}
