/*
 * Code-behind for an item list view whose constructor loads the XAML layout and adds no logic.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for ListaItensNaFichaSemFocoNoLoaded.xaml
    /// </summary>
    public partial class ListaItensNaFichaSemFocoNoLoaded
    {
        public ListaItensNaFichaSemFocoNoLoaded()
        {
            InitializeComponent();
        }
    }
}
