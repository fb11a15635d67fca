/*
 * Code-behind of OrdensServicoView; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.OrdensServico.Views
{
    public partial class OrdensServicoView : UserControl
    {
        public OrdensServicoView()
        {
            InitializeComponent();
        }
    }
}
