/*
 * Code-behind for a view derived from CustomCrudUserControl. The constructor loads the XAML
 * layout, and no other behaviour is added here.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para ListaDetalheBaseMovimentacao.xaml
    /// </summary>
    public partial class ListaDetalheBaseMovimentacao : CustomCrudUserControl
    {
        public ListaDetalheBaseMovimentacao()
        {
            InitializeComponent();
        }
    }
}
