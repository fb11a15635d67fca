/*
 * Code-behind for the configuration sheet view, which only loads the layout declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.Configuracoes.Views
{
    /// <summary>
    /// Interaction logic for ConfiguracaoFichaView.xaml
    /// </summary>
    public partial class ConfiguracaoFichaView : UserControl
    {
        public ConfiguracaoFichaView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
