/*
 * Code-behind for the generator's ficha view, registered for navigation by the module. The
 * constructor only loads the XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.Views
{
    /// <summary>
    /// Interaction logic for GeradorArquivoEfdContribuicaoFichaView.xaml
    /// </summary>
    public partial class GeradorArquivoEfdContribuicaoFichaView : UserControl
    {
        public GeradorArquivoEfdContribuicaoFichaView()
        {
            this.InitializeComponent();
        }
    }
}
