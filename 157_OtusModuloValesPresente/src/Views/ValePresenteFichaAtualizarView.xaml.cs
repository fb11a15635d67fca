/*
 * Code-behind for a WPF user control whose layout is defined in its XAML, which
 * InitializeComponent builds on construction.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ValesPresente.Views
{
    /// <summary>
    /// Interaction logic for ValePresenteFichaAtualizarView.xaml
    /// </summary>
    public partial class ValePresenteFichaAtualizarView : UserControl
    {
        public ValePresenteFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
