/*
 * Code-behind for the WPF user control ChequeModulo registers for navigation; its constructor only
 * loads the XAML content.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Cheques.Views
{
    /// <summary>
    ///     Interaction logic for ChequeFichaAtualizarView.xaml
    /// </summary>
    public partial class ChequeFichaAtualizarView : UserControl
    {
        public ChequeFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
