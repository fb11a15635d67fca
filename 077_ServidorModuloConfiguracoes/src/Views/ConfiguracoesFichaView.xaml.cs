/*
 * Code-behind for the settings sheet that the module registers for navigation, and its constructor
 * only loads the XAML layout.
 */
using System.Windows.Controls;
using Prism.Regions;
using Servidor.Modulo.Configuracoes.Views.ConfiguracaoFichaViewDetalhes.NFe;

namespace Servidor.Modulo.Configuracoes.Views
{
    public partial class ConfiguracoesFichaView 
    {
        public ConfiguracoesFichaView()
        {
            InitializeComponent();
        }       
    }
}
