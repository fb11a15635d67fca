/*
 * Code-behind for the update-form view registered for navigation; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ControlesEntrega.Views
{
    /// <summary>
    /// Interaction logic for ControleEntregaFichaAtualizarView.xaml
    /// </summary>
    public partial class ControleEntregaFichaAtualizarView : UserControl
    {
        public ControleEntregaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
