/*
 * Code-behind for another GrupoMenuFichaViewDetalhes user control; InitializeComponent, its only
 * step, builds the elements declared in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GruposMenuRapido.Views.GrupoMenuFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para BonificacaoGrupoMenuView.xaml
    /// </summary>
    public partial class BonificacaoGrupoMenuView : UserControl
    {
        public BonificacaoGrupoMenuView()
        {
            InitializeComponent();
        }
    }
}
