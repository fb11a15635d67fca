/*
 * Code-behind for a control derived from CustomCrudUserControl; its constructor builds the
 * XAML-declared elements and adds no logic of its own.
 */
using DevExpress.Xpf.Bars;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Base.Views
{
    /// <summary>
    /// Interação lógica para ListaDetalheBasePesquisa.xaml
    /// </summary>
    public partial class ListaDetalheBasePesquisa : CustomCrudUserControl
    {
        public ListaDetalheBasePesquisa()
        {
            InitializeComponent();
        }
    }
}
