/*
 * Code-behind for the federal tax add form; its constructor only loads the XAML.
 */
namespace Otus.Modulo.TributacoesFederais.Views
{
    using System.Windows.Controls;

    public partial class TributacaoFederalFichaAdicionarView : UserControl
    {
        public TributacaoFederalFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
