/*
 * Code-behind that only loads the XAML-defined content; the class holds no state or handlers of
 * its own.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for PesquisaAvancadaMovimentacaoCtrc.xaml
    /// </summary>
    public partial class PesquisaAvancadaMovimentacaoCtrc : UserControl
    {
        public PesquisaAvancadaMovimentacaoCtrc()
        {
            InitializeComponent();
        }
    }
}
