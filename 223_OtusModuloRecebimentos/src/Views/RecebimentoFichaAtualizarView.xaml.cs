/*
 * Code-behind for the update-receipt view; the constructor only loads the controls declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Recebimentos.Views
{
    /// <summary>
    /// Interaction logic for RecebimentoFichaAtualizarView.xaml
    /// </summary>
    public partial class RecebimentoFichaAtualizarView : UserControl
    {
        public RecebimentoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
