/*
 * Code-behind for a navigable WPF view; its constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views
{
    /// <summary>
    /// Interaction logic for PessoaFichaAtualizarView.xaml
    /// </summary>
    public partial class PessoaFichaAtualizarView : UserControl
    {
        public PessoaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
