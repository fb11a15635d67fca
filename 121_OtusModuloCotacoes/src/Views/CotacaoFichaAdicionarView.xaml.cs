/*
 * WPF control for adding a quotation; the constructor only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;

namespace Otus.Modulo.Cotacoes.Views
{
    public partial class CotacaoFichaAdicionarView : CustomUserControl
    {
        public CotacaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
