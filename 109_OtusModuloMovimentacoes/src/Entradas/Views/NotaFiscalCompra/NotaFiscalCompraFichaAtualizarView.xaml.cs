/*
 * View registered for navigation by MovimentacaoModulo; the constructor only loads its XAML
 * markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalCompra
{
    public partial class NotaFiscalCompraFichaAtualizarView : UserControl
    {
        public NotaFiscalCompraFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
