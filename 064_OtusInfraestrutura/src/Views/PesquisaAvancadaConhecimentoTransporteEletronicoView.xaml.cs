/*
 * WPF user control code-behind with no logic of its own; everything it shows comes from its paired
 * XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for PesquisaAvancadaConhecimentoTransporteEletronicoView.xaml
    /// </summary>
    public partial class PesquisaAvancadaConhecimentoTransporteEletronicoView : UserControl
    {
        public PesquisaAvancadaConhecimentoTransporteEletronicoView()
        {
            // Loads the paired XAML markup into this control; without it the control stays empty.
            InitializeComponent();
        }
    }
}
