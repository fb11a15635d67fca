/*
 * Code-behind for a user control; the constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Views
{
    /// <summary>
    /// Lógica interna para EncerrarMdfeFichaView.xaml
    /// </summary>
    public partial class EncerrarMdfeFichaView : UserControl
    {
        public EncerrarMdfeFichaView()
        {
            InitializeComponent();
        }
    }
}
