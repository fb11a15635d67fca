/*
 * Code-behind for the add form view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada.Views
{
    public partial class RelacaoDadosFornecedorEntradaFichaAdicionarView : UserControl
    {
        public RelacaoDadosFornecedorEntradaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
