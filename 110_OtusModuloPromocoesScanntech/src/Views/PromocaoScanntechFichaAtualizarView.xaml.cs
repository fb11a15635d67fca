/*
 * Code-behind whose constructor only loads this view's XAML-defined layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PromocoesScanntech.Views
{
    public partial class PromocaoScanntechFichaAtualizarView : UserControl
    {
        public PromocaoScanntechFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
