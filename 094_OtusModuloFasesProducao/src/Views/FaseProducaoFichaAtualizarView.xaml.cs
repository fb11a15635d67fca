/*
 * Code-behind for the update form. InitializeComponent loads its XAML markup, and navigation finds
 * the view by its type name.
 */
using System.Windows.Controls;

namespace Otus.Modulo.FasesProducao.Views
{
    /// <summary>
    /// Interaction logic for FaseProducaoFichaAtualizarView.xaml
    /// </summary>
    public partial class FaseProducaoFichaAtualizarView : UserControl
    {
        public FaseProducaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
