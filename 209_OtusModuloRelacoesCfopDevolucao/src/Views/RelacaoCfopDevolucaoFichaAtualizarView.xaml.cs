/*
 * Code-behind for the update-record view: it only loads its XAML via InitializeComponent, and
 * RelacaoCfopDevolucaoModulo registers it for navigation.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RelacoesCfopDevolucao.Views
{
    /// <summary>
    /// Lógica interna para RelacaoCfopDevolucaoFichaAtualizarView.xaml
    /// </summary>
    public partial class RelacaoCfopDevolucaoFichaAtualizarView : UserControl
    {
        public RelacaoCfopDevolucaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
