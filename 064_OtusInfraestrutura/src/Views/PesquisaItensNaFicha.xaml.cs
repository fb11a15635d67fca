/*
 * Plain WPF UserControl whose constructor just loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class PesquisaItensNaFicha : UserControl
    {
        public PesquisaItensNaFicha()
        {
            InitializeComponent();
        }
    }
}
