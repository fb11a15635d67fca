/*
 * Code-behind for the add form view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Objetos.Views
{
    public partial class ObjetoFichaAdicionarView : UserControl
    {
        public ObjetoFichaAdicionarView()
        {
            InitializeComponent();
        }   
    }
}
