/*
 * Code-behind for EnviarRelatorioView that only loads its XAML markup through InitializeComponent
 * and holds no state or logic.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GestaoPainelContabeis.Views.GestaoPainelContabilFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for EnviarRelatorioView.xaml
    /// </summary>
    public partial class EnviarRelatorioView : UserControl
    {
        public EnviarRelatorioView()
        {
            InitializeComponent();
        }
    }
}
