/*
 * Code-behind for a WPF view registered for navigation by its class name; the constructor just
 * loads the XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views
{
    /// <summary>
    /// Interaction logic for ProfissaoFichaAdicionarView.xaml
    /// </summary>
    public partial class ProfissaoFichaAdicionarView : UserControl
    {
        public ProfissaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
