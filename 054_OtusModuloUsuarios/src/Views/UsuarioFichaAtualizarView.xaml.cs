/*
 * Code-behind for a user control whose constructor loads the matching XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Usuarios.Views
{
    /// <summary>
    /// Interação lógica para UsuarioFichaAtualizarView.xaml
    /// </summary>
    public partial class UsuarioFichaAtualizarView : UserControl
    {
        public UsuarioFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
