/*
 * Code-behind for the ficha view; its constructor only loads the XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ExportarArquivosContabilidade.Views
{
    /// <summary>
    /// Interaction logic for ExportarArquivoContabilidadeFichaView.xaml
    /// </summary>
    public partial class ExportarArquivoContabilidadeFichaView : UserControl
    {
        public ExportarArquivoContabilidadeFichaView()
        {
            InitializeComponent();
        }
    }
}
