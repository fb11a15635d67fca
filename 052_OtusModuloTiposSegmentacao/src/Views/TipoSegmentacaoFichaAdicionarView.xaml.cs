/*
 * Code-behind for the add-form WPF user control; the constructor only loads its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TiposSegmentacao.Views
{
    /// <summary>
    /// Interaction logic for TipoSegmentacaoFichaAdicionarView.xaml
    /// </summary>
    public partial class TipoSegmentacaoFichaAdicionarView : UserControl
    {
        public TipoSegmentacaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
