/*
 * Code-behind that only loads this user control's XAML. All layout and bindings are defined in the
 * markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.Views
{
    /// <summary>
    /// Interação lógica para InformacaoDocumentoReferenciadoFichaView.xaml
    /// </summary>
    public partial class InformacaoDocumentoReferenciadoFichaView : UserControl
    {
        public InformacaoDocumentoReferenciadoFichaView()
        {
            InitializeComponent();
        }
    }
}
