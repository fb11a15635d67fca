/*
 * Code-behind for an entity list view whose constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for ListaEntityAtualizar.xaml
    /// </summary>
    public partial class ListaEntityAtualizar
    {
        public ListaEntityAtualizar()
        {
            InitializeComponent();
        }
    }
}
