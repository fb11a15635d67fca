/*
 * Code-behind for the DF-e settings sheet; it only loads its XAML layout.
 */
using Otus.Infraestrutura.Views;
using System.Windows.Controls;

namespace Otus.Modulo.ConfiguracoesDFe.Views
{
    public partial class ConfiguracaoDFeFichaView : UserControl
    {
        public ConfiguracaoDFeFichaView()
        {
            InitializeComponent();
        }
    }
}
