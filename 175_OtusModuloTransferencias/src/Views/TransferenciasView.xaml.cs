/*
 * Code-behind for the transfers module view, which loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Transferencias.Views
{
    public partial class TransferenciasView : UserControl
    {
        public TransferenciasView()
        {
            InitializeComponent();
        }
    }
}
