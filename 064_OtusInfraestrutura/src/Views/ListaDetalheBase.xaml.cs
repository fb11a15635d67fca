/*
 * Code-behind for a view that inherits CustomCrudUserControl. Its constructor only loads the XAML
 * layout and adds no further code.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para ListaDetalheBase.xaml
    /// </summary>
    public partial class ListaDetalheBase : CustomCrudUserControl
    {
        public ListaDetalheBase()
        {
            InitializeComponent();



        }
    }
}
