/*
 * WPF control for updating a quotation; the constructor only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;

namespace Otus.Modulo.Cotacoes.Views
{
    public partial class CotacaoFichaAtualizarView : CustomUserControl
    {
        public CotacaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
