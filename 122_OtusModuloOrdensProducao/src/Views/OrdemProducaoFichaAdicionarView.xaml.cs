/*
 * Code-behind for the add-order form, whose constructor only loads its XAML layout and holds no
 * logic of its own.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows;
namespace Otus.Modulo.OrdensProducao.Views
{
    /// <summary>
    /// Interaction logic for OrdemProducaoFichaAdicionarView.xaml
    /// </summary>
    public partial class OrdemProducaoFichaAdicionarView : CustomUserControl
    {
        public OrdemProducaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
