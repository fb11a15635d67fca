/*
 * Code-behind for the module's main view, which the module registers for navigation; its
 * constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.Views
{
    /// <summary>
    /// Interaction logic for GeradorArquivosSpedFiscalView.xaml
    /// </summary>
    public partial class GeradorArquivosSpedFiscalView : UserControl
    {
        public GeradorArquivosSpedFiscalView()
        {
            InitializeComponent();
        }
    }
}
