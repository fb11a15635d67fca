/*
 * Code-behind for the company-selection view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Servidor.Modulo.Usuarios.Views
{
    public partial class EmpresasFichaView : UserControl
    {
        public EmpresasFichaView()
        {
            InitializeComponent();
        }
    }
}
