/*
 * Code-behind for the main order panel view; it only loads its XAML through InitializeComponent.
 */
using Otus.Modulo.PainelPedidos.ViewModels;
using System.Windows.Controls;
using System.Windows;

namespace Otus.Modulo.PainelPedidos.Views
{
    public partial class PainelPedidoPrincipalView : UserControl
    {
        public PainelPedidoPrincipalView()
        {
            InitializeComponent();
        }
    }
}
