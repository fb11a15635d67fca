/*
 * WPF UserControl code-behind whose only work is loading its XAML-declared content through the
 * generated InitializeComponent call.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views.ObservacoesDadosAdicionais
{
    /// <summary>
    /// Interaction logic for ObservacaoDadoAdicionalListaView.xaml
    /// </summary>
    public partial class ObservacaoDadoAdicionalListaView : UserControl
    {
        public ObservacaoDadoAdicionalListaView()
        {
            InitializeComponent();
        }
    }
}
