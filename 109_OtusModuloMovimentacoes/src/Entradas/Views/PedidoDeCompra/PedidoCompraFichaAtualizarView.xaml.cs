/*
 * View registered for navigation by MovimentacaoModulo; the constructor only loads its XAML
 * markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Entradas.Views.PedidoDeCompra
{
    public partial class PedidoCompraFichaAtualizarView : UserControl
    {
        public PedidoCompraFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
