/*
 * Code-behind for a list view whose constructor loads the XAML layout and adds no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para ListaEntityBaseListViewFocusable.xaml
    /// </summary>
    public partial class ListaEntityBaseListViewFocusable
    {
        public ListaEntityBaseListViewFocusable()
        {
            InitializeComponent();
        }

    }
}
