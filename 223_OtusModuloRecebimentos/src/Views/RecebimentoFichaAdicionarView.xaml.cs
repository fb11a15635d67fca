/*
 * Code-behind for the add-receipt view; the constructor only loads the controls declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Recebimentos.Views
{
    /// <summary>
    /// Interaction logic for RecebimentoFichaAdicionarView.xaml
    /// </summary>
    public partial class RecebimentoFichaAdicionarView : UserControl
    {
        public RecebimentoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
