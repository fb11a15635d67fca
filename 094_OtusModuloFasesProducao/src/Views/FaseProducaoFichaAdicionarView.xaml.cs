/*
 * Code-behind for the add form. InitializeComponent loads its XAML markup, and navigation finds
 * the view by its type name.
 */
using System.Windows.Controls;

namespace Otus.Modulo.FasesProducao.Views
{
    /// <summary>
    /// Interaction logic for FaseProducaoFichaAdicionarView.xaml
    /// </summary>
    public partial class FaseProducaoFichaAdicionarView : UserControl
    {
        public FaseProducaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
