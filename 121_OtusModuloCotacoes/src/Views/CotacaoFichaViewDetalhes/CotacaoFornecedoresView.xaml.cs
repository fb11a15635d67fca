/*
 * WPF control for a quotation's suppliers detail; the constructor only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;

namespace Otus.Modulo.Cotacoes.Views.CotacaoFichaViewDetalhes
{
    public partial class CotacaoFornecedoresView : CustomUserControl
    {
        public CotacaoFornecedoresView()
        {
            InitializeComponent();
        }
    }
}
