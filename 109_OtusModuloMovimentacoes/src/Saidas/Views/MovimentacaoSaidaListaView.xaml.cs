/*
 * Code-behind for the outgoing-movement list view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views
{
    public partial class MovimentacaoSaidaListaView : UserControl
    {
        public MovimentacaoSaidaListaView()
        {
            InitializeComponent();
        }
    }
}
