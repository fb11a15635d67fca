/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent to build its
 * XAML elements and adds no behavior.
 */
using System.Windows.Controls;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.Movimentacoes.Base.Views.Itens.Segmentacao
{
    /// <summary>
    /// Interação lógica para SegmentacaoFichaView.xaml
    /// </summary>
    public partial class SegmentacaoFichaView : UserControl
    {
        public SegmentacaoFichaView()
        {
            InitializeComponent();            
        }
    }
}
