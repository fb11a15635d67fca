/*
 * Code-behind for the production-order stock form, whose constructor only loads the XAML layout
 * and holds no logic of its own.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows;
namespace Otus.Modulo.OrdensProducao.Views
{
    /// <summary>
    /// Interaction logic for EstoqueOrdemProducaoFichaView.xaml
    /// </summary>
    public partial class EstoqueOrdemProducaoFichaView : CustomUserControl
    {
        public EstoqueOrdemProducaoFichaView()
        {
            InitializeComponent();
        }
    }
}
