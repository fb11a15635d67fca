/*
 * Code-behind for the transfer detail view, a CustomUserControl that only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;
using Otus.Modulo.Transferencias.ViewModels;

namespace Otus.Modulo.Transferencias.Views.TrasferenciaFichaViewDetalhes
{
    public partial class TransferenciaView : CustomUserControl
    {
        public TransferenciaView()
        {
            InitializeComponent();
        }
    }
}
