/*
 * Code-behind for a XAML view that derives from CustomUserControl and adds no logic beyond loading
 * its markup.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.CancelamentosSubstituicao
{
    /// <summary>
    /// Interaction logic for CancelamentoSubstituicaoFichaView.xaml
    /// </summary>
    public partial class CancelamentoSubstituicaoFichaView : CustomUserControl
    {
        public CancelamentoSubstituicaoFichaView()
        {
            // Builds the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
