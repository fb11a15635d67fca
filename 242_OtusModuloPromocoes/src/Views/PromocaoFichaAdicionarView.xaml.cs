/*
 * Code-behind for the promotion creation view; it only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Promocoes.Views
{
    /// <summary>
    /// Interaction logic for PromocaoFichaAdicionarView.xaml
    /// </summary>
    public partial class PromocaoFichaAdicionarView : UserControl
    {
        public PromocaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
