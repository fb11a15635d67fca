/*
 * Code-behind for a WPF list view; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Entradas.Views
{
    public partial class MovimentacaoEntradaListaView : UserControl
    {
        public MovimentacaoEntradaListaView()
        {
            InitializeComponent();
        }
    }
}
