/*
 * Code-behind for the add-record view: it only loads its XAML via InitializeComponent, and
 * RelacaoCfopDevolucaoModulo registers it for navigation.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RelacoesCfopDevolucao.Views
{
    /// <summary>
    /// Lógica interna para RelacaoCfopDevolucaoFichaAdicionarView.xaml
    /// </summary>
    public partial class RelacaoCfopDevolucaoFichaAdicionarView : UserControl
    {
        public RelacaoCfopDevolucaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
