/*
 * Code-behind for a user control; the constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Views
{
    /// <summary>
    /// Lógica interna para PagamentoFichaView.xaml
    /// </summary>
    public partial class PagamentoFichaView : UserControl
    {
        public PagamentoFichaView()
        {
            InitializeComponent();
        }
    }
}
