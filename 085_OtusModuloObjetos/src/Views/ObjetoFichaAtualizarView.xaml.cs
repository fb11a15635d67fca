/*
 * Code-behind for the update form view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Objetos.Views
{
    public partial class ObjetoFichaAtualizarView : UserControl
    {
        public ObjetoFichaAtualizarView()
        {
            InitializeComponent();
        }   
    }
}
