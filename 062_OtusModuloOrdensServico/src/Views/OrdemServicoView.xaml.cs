/*
 * Code-behind of the service-order screen control; it only loads its XAML.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows;

namespace Otus.Modulo.OrdensServico.Views
{
    public partial class OrdemServicoView : CustomUserControl
    {
        public OrdemServicoView()
        {
            InitializeComponent();          
        }
    }
}
