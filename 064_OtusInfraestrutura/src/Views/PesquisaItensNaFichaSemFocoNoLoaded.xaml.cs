/*
 * Plain WPF UserControl; its constructor does nothing beyond loading the XAML-defined content.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class PesquisaItensNaFichaSemFocoNoLoaded : UserControl
    {
        public PesquisaItensNaFichaSemFocoNoLoaded()
        {
            InitializeComponent();
        }
    }
}
