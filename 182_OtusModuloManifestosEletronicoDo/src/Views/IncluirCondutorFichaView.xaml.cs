/*
 * Code-behind for a user control; its constructor only loads the layout defined in the XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Views
{
    /// <summary>
    /// Lógica interna para IncluirCondutorFichaView.xaml
    /// </summary>
    public partial class IncluirCondutorFichaView : UserControl
    {
        public IncluirCondutorFichaView()
        {
            InitializeComponent();
        }
    }
}
