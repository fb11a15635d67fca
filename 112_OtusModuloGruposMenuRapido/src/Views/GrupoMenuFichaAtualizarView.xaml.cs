/*
 * Code-behind for a navigable view whose constructor only builds the controls declared in its
 * paired XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GruposMenuRapido.Views
{
    /// <summary>
    /// Interação lógica para GrupoMenuFichaAtualizarView.xaml
    /// </summary>
    public partial class GrupoMenuFichaAtualizarView : UserControl
    {
        public GrupoMenuFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
