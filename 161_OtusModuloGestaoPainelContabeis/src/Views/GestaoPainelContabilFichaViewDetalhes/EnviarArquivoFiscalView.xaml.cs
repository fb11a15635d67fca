/*
 * Code-behind for EnviarArquivoFiscalView that only loads its XAML markup through
 * InitializeComponent and holds no state or logic.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GestaoPainelContabeis.Views.GestaoPainelContabilFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for EnviarArquivoFiscalView.xaml
    /// </summary>
    public partial class EnviarArquivoFiscalView : UserControl
    {
        public EnviarArquivoFiscalView()
        {
            InitializeComponent();
        }
    }
}
