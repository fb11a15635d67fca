/*
 * Code-behind for the add form view; it only loads its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PlanosConta.Views
{
    public partial class PlanoContaFichaAdicionarView : UserControl
    {
        public PlanoContaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
