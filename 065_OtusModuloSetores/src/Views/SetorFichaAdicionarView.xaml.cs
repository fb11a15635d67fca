/*
 * Code-behind for the sector add view; InitializeComponent loads its XAML layout.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Controls;

namespace Otus.Modulo.Setores.Views
{
    public partial class SetorFichaAdicionarView : UserControl
    {
        public SetorFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
