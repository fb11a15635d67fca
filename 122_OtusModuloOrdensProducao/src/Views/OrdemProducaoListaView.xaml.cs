/*
 * Code-behind for the production-order list, a plain UserControl whose constructor only loads its
 * XAML layout.
 */
using System.Windows.Controls;
namespace Otus.Modulo.OrdensProducao.Views
{
    /// <summary>
    /// Interaction logic for OrdemProducaoListaView.xaml
    /// </summary>
    public partial class OrdemProducaoListaView : UserControl
    {
        public OrdemProducaoListaView()
        {
            InitializeComponent();
        }
    }
}
