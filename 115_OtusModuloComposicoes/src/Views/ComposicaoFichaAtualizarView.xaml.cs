/*
 * Code-behind for the composition edit view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Composicoes.Views
{
    public partial class ComposicaoFichaAtualizarView : UserControl
    {
        public ComposicaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
