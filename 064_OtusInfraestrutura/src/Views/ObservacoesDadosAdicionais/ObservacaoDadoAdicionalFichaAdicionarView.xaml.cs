/*
 * Code-behind for a WPF UserControl that only builds the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views.ObservacoesDadosAdicionais
{
    /// <summary>
    /// Interaction logic for ObservacaoDadoAdicionalFichaAdicionarView.xaml
    /// </summary>
    public partial class ObservacaoDadoAdicionalFichaAdicionarView : UserControl
    {
        public ObservacaoDadoAdicionalFichaAdicionarView()
        {
            // Named XAML elements exist only after this call returns.
            InitializeComponent();            
        }        
    }
}
