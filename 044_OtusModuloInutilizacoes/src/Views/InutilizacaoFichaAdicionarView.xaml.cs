/*
 * Code-behind that loads the XAML markup of the add form view.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Inutilizacoes.Views
{
    public partial class InutilizacaoFichaAdicionarView : UserControl
    {
        public InutilizacaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
