/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build the
 * XAML elements, with no further behavior.
 */
using System.Windows.Controls;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.Movimentacoes.Base.Views.NaturezasOperacao
{
    /// <summary>
    /// Interação lógica para NaturezaOperacaoFichaView.xaml
    /// </summary>
    public partial class NaturezaOperacaoFichaView : UserControl
    {
        public NaturezaOperacaoFichaView()
        {
            InitializeComponent();
        }
    }
}
