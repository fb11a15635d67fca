/*
 * Code-behind that only initializes the XAML of this plain user control. It has no logic of its
 * own.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.Views
{
    /// <summary>
    /// Interação lógica para InformacaoSeguroFichaView.xaml
    /// </summary>
    public partial class InformacaoSeguroFichaView : UserControl
    {
        public InformacaoSeguroFichaView()
        {
            InitializeComponent();
        }
    }
}
