/*
 * Code-behind for the login view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Servidor.Modulo.Usuarios.Views
{
    public partial class UsuariosFichaView : UserControl
    {
        public UsuariosFichaView()
        {
            InitializeComponent();
        }
    }
}
