/*
 * Code-behind for the promotion update view; it only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Promocoes.Views
{
    /// <summary>
    /// Interaction logic for PromocaoFichaAtualizarView.xaml
    /// </summary>
    public partial class PromocaoFichaAtualizarView : UserControl
    {
        public PromocaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
