/*
 * Code-behind for the NFe settings control, whose constructor only loads the layout defined in
 * XAML.
 */
using System.Windows.Controls;

namespace Servidor.Modulo.Configuracoes.Views.ConfiguracaoFichaViewDetalhes.NFe
{    
    public partial class ConfiguracaoNFeView : UserControl
    {
        public ConfiguracaoNFeView()
        {
            InitializeComponent();
        }
    }
}
