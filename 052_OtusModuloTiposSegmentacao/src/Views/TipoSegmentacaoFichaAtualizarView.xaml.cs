/*
 * Code-behind for the update-form WPF user control; the constructor only loads its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TiposSegmentacao.Views
{
    /// <summary>
    /// Interaction logic for TipoSegmentacaoFichaAtualizarView.xaml
    /// </summary>
    public partial class TipoSegmentacaoFichaAtualizarView : UserControl
    {
        public TipoSegmentacaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
