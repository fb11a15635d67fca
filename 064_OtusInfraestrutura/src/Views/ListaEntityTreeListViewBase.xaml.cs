/*
 * Code-behind for a tree list view whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Lógica interna para ListaEntityTreeListViewBase.xaml
    /// </summary>
    public partial class ListaEntityTreeListViewBase
    {
        public ListaEntityTreeListViewBase()
        {
            InitializeComponent();
        }

    }
}
