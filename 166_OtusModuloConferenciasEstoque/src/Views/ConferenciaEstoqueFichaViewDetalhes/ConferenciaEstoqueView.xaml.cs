/*
 * Code-behind for the stock-count detail user control, built on CustomUserControl; its constructor
 * only loads the XAML markup through InitializeComponent.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ConferenciasEstoque.Views.ConferenciaEstoqueFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for ConferenciaEstoqueView.xaml
    /// </summary>
    public partial class ConferenciaEstoqueView : CustomUserControl
    {
        public ConferenciaEstoqueView()
        {
            InitializeComponent();
        }
    }
}
