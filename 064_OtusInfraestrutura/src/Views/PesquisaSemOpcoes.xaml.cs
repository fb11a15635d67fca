/*
 * Plain WPF UserControl whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class PesquisaSemOpcoes : UserControl
    {
        public PesquisaSemOpcoes()
        {
            InitializeComponent();
        }
    }
}
