/*
 * Code-behind for a WPF control whose content is defined in XAML; InitializeComponent loads that
 * markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views
{
    /// <summary>
    /// Interaction logic for PessoaFichaAdicionarView.xaml
    /// </summary>
    public partial class PessoaFichaAdicionarView : UserControl
    {
        public PessoaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
