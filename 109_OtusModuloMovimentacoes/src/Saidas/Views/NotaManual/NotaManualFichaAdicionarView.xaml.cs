/*
 * Code-behind for the manual note add record; the constructor only loads the layout declared in
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.NotaManual
{
    /// <summary>
    /// Interação lógica para NotaManualFichaAdicionarView.xam
    /// </summary>
    public partial class NotaManualFichaAdicionarView : UserControl
    {
        public NotaManualFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
