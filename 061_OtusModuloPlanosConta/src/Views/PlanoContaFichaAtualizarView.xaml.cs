/*
 * Code-behind for the update form view; it only loads its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PlanosConta.Views
{
    public partial class PlanoContaFichaAtualizarView : UserControl
    {
        public PlanoContaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
