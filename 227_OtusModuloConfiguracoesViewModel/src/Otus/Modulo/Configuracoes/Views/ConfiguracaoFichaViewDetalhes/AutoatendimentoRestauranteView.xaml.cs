/*
 * Code-behind for the restaurant self-service settings panel; it derives from the project's
 * CustomUserControl rather than UserControl.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Configuracoes.Views.ConfiguracaoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for AutoAtendimentoRestauranteView.xaml
    /// </summary>
    public partial class AutoatendimentoRestauranteView : CustomUserControl
    {
        public AutoatendimentoRestauranteView()
        {
            // The XAML root must declare the same CustomUserControl base, or this partial class
            // won't compile.
            InitializeComponent();
        }
    }
}
