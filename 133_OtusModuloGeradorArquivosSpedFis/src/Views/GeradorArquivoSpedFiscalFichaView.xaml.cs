/*
 * Code-behind for the ficha view; its constructor only loads the XAML markup through
 * InitializeComponent and adds no logic.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.Views
{
    /// <summary>
    /// Interaction logic for GeradorArquivoSpedFiscalFichaView.xaml
    /// </summary>
    public partial class GeradorArquivoSpedFiscalFichaView : UserControl
    {
        public GeradorArquivoSpedFiscalFichaView()
        {
            InitializeComponent();
        }
    }
}
