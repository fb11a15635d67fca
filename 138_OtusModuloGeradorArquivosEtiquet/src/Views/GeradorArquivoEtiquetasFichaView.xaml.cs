/*
 * Code-behind for the label form view; it only loads its XAML markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GeradorArquivosEtiquetas.Views
{
    public partial class GeradorArquivoEtiquetasFichaView : UserControl
    {
        public GeradorArquivoEtiquetasFichaView()
        {
            InitializeComponent();
        }
    }
}
