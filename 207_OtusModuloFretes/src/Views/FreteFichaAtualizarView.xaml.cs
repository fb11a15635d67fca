/*
 * Code-behind for the update-record freight screen; its layout comes from XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Fretes.Views
{
    public partial class FreteFichaAtualizarView : UserControl
    {
        public FreteFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
