/*
 * Code-behind deriving from CustomCrudUserControl; the constructor just loads the XAML layout.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.MovimentacoesCTRC.Views.MovimentacaoCtrcViewDetalhes
{
    public partial class MovimentacaoCtrcView : CustomCrudUserControl
    {
        public MovimentacaoCtrcView()
        {
            InitializeComponent();
        }
    }
}
