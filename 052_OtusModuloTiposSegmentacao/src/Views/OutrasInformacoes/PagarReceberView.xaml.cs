/*
 * Code-behind for a WPF user control whose constructor only loads its XAML markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TiposSegmentacao.Views.OutrasInformacoes
{
    /// <summary>
    /// Interaction logic for PagarReceberView.xaml
    /// </summary>
    public partial class PagarReceberView : UserControl
    {
        public PagarReceberView()
        {
            InitializeComponent();
        }
    }
}
