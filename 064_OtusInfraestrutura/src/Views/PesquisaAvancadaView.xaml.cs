/*
 * Plain WPF UserControl; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class PesquisaAvancadaView : UserControl
    {
        public PesquisaAvancadaView()
        {
            InitializeComponent();
        }
    }
}
