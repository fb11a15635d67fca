/*
 * Code-behind for the initial view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace MelriRa.Other.ConsultaPreco.Modulo.Iniciais.Views
{
    public partial class InicialView : UserControl
    {
        public InicialView()
        {
            InitializeComponent();
        }
    }
}
