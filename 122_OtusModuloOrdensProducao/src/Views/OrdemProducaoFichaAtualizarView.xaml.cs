/*
 * Code-behind for the update-order form, whose constructor only loads its XAML layout and holds no
 * logic of its own.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows;
namespace Otus.Modulo.OrdensProducao.Views
{
    /// <summary>
    /// Interaction logic for OrdemProducaoFichaAtualizarView.xaml
    /// </summary>
    public partial class OrdemProducaoFichaAtualizarView : CustomUserControl
    {
        public OrdemProducaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
