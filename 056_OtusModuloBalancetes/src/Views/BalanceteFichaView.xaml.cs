/*
 * Code-behind for the fiche view; it only loads the XAML-defined layout through
 * InitializeComponent.
 */
using Otus.Infraestrutura.Helper;
using System.Windows.Controls;

namespace Otus.Modulo.Balancetes.Views
{
    public partial class BalanceteFichaView : UserControl
    {
        public BalanceteFichaView()
        {
            InitializeComponent();
        }
    }
}
