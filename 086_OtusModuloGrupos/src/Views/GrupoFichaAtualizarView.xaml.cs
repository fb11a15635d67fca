/*
 * Code-behind for the update-group screen; InitializeComponent loads its XAML.
 */
namespace Otus.Modulo.Grupos.Views
{
    using System.Windows.Controls;

    public partial class GrupoFichaAtualizarView : UserControl
    {
        public GrupoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
