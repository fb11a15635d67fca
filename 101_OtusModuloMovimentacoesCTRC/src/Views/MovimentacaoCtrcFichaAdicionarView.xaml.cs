/*
 * Code-behind whose constructor only loads the control's XAML layout; the module registers this
 * screen for navigation.
 */
using System.Windows.Controls;

namespace Otus.Modulo.MovimentacoesCTRC.Views
{
    /// <summary>
    /// Interaction logic for MovimentacaoCtrcFichaAdicionarView.xaml
    /// </summary>
    public partial class MovimentacaoCtrcFichaAdicionarView : UserControl
    {
        public MovimentacaoCtrcFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
