/*
 * Code-behind that derives from CustomUserControl and only loads its XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada.Views
{
    public partial class RelacaoDadosFornecedorEntradaView : CustomUserControl
    {
        public RelacaoDadosFornecedorEntradaView()
        {
            InitializeComponent();
        }
    }
}
