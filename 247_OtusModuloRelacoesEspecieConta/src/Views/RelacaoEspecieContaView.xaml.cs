/*
 * Code-behind for the main view, a CustomUserControl. InitializeComponent loads its XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.RelacoesEspecieConta.Views
{
    public partial class RelacaoEspecieContaView : CustomUserControl
    {
        public RelacaoEspecieContaView()
        {
            InitializeComponent();
        }
    }
}
