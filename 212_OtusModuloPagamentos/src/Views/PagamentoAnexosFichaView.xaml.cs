/*
 * Code-behind for the payment attachments view; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pagamentos.Views
{
    /// <summary>
    /// Interação lógica para PagamentoAnexosFichaView.xam
    /// </summary>
    public partial class PagamentoAnexosFichaView : UserControl
    {
        public PagamentoAnexosFichaView()
        {
            InitializeComponent();
        }
    }
}
