/*
 * Plain WPF UserControl; the constructor only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class PesquisaMovimentacaoView : UserControl
    {
        public PesquisaMovimentacaoView()
        {
            InitializeComponent();
        }
    }
}
