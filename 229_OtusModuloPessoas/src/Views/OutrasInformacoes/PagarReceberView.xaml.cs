/*
 * Code-behind for PagarReceberView that only loads its XAML layout via InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.OutrasInformacoes
{
    public partial class PagarReceberView : UserControl
    {
        public PagarReceberView()
        {
            InitializeComponent();
        }
    }
}
