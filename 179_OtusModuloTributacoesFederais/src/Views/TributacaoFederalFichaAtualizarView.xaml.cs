/*
 * Code-behind for the federal tax update form; its constructor only loads the XAML.
 */
namespace Otus.Modulo.TributacoesFederais.Views
{
    using System.Windows.Controls;

    public partial class TributacaoFederalFichaAtualizarView : UserControl
    {
        public TributacaoFederalFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
