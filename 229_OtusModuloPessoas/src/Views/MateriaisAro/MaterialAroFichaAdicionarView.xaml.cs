/*
 * Code-behind for MaterialAroFichaAdicionarView that only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.MateriaisAro
{
    public partial class MaterialAroFichaAdicionarView : UserControl
    {
        public MaterialAroFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
