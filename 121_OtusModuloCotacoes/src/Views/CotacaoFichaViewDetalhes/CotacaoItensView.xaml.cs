/*
 * WPF control for a quotation's items detail; the constructor only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;

namespace Otus.Modulo.Cotacoes.Views.CotacaoFichaViewDetalhes
{
    public partial class CotacaoItensView : CustomUserControl
    {
        public CotacaoItensView()
        {
            InitializeComponent();
        }
    }
}
