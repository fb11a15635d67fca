/*
 * Code-behind for a view that the module registers for navigation; the constructor only loads its
 * paired XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GruposMenuRapido.Views
{
    /// <summary>
    /// Interação lógica para GrupoMenuFichaAdicionarView.xaml
    /// </summary>
    public partial class GrupoMenuFichaAdicionarView : UserControl
    {
        public GrupoMenuFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
