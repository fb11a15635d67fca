/*
 * Code-behind for a user control in the GrupoMenuFichaViewDetalhes namespace; its constructor only
 * loads the control's XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GruposMenuRapido.Views.GrupoMenuFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para AdicionalGrupoMenuView.xaml
    /// </summary>
    public partial class AdicionalGrupoMenuView : UserControl
    {
        public AdicionalGrupoMenuView()
        {
            InitializeComponent();
        }
    }
}
