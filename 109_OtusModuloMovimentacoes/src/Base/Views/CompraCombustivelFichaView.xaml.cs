/*
 * Code-behind for a WPF user control whose constructor only builds the elements declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Base.Views
{
    /// <summary>
    /// Interação lógica para CompraCombustivelFichaView.xaml
    /// </summary>
    public partial class CompraCombustivelFichaView : UserControl
    {
        public CompraCombustivelFichaView()
        {
            InitializeComponent();
        }
    }
}
