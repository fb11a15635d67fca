/*
 * Code-behind for the transfer list view, which loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Transferencias.Views
{
    public partial class TransferenciaListaView : UserControl
    {
        public TransferenciaListaView()
        {
            InitializeComponent();
        }
    }
}
