/*
 * Code-behind for the add-transfer view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Transferencias.Views
{
    public partial class TransferenciaFichaAdicionarView : UserControl
    {
        public TransferenciaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
