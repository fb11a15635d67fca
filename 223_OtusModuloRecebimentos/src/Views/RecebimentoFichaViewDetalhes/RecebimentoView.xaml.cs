/*
 * Code-behind for the receipt details view, built on CustomUserControl; the constructor only loads
 * its XAML controls.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Recebimentos.Views.RecebimentoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for RecebimentoView.xaml
    /// </summary>
    public partial class RecebimentoView : CustomUserControl
    {
        public RecebimentoView()
        {
            InitializeComponent();
        }
    }
}
