/*
 * Code-behind whose constructor only loads the control's XAML layout; the module registers this
 * screen for navigation.
 */
using System.Windows.Controls;

namespace Otus.Modulo.MovimentacoesCTRC.Views
{
    /// <summary>
    /// Interaction logic for MovimentacaoCtrcFichaAtualizarView.xaml
    /// </summary>
    public partial class MovimentacaoCtrcFichaAtualizarView : UserControl
    {
        public MovimentacaoCtrcFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
