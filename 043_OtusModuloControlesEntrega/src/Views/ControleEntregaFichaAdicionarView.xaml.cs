/*
 * Code-behind for the add-form view registered for navigation; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ControlesEntrega.Views
{
    /// <summary>
    /// Interaction logic for ControleEntregaFichaAdicionarView.xaml
    /// </summary>
    public partial class ControleEntregaFichaAdicionarView : UserControl
    {
        public ControleEntregaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
