/*
 * Code-behind for the manual note update record; the constructor only loads the layout declared in
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.NotaManual
{
    /// <summary>
    /// Interação lógica para NotaManualFichaAtualizarView.xam
    /// </summary>
    public partial class NotaManualFichaAtualizarView : UserControl
    {
        public NotaManualFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
