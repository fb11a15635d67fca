/*
 * Code-behind whose constructor loads the XAML layout and adds nothing else.
 */
using System.Windows.Controls;


namespace Otus.Infraestrutura.Views
{
    public partial class ListaEntityAdicionarAtivarDesativar
    {
        public ListaEntityAdicionarAtivarDesativar()
        {
            InitializeComponent();
        }

    }
}
