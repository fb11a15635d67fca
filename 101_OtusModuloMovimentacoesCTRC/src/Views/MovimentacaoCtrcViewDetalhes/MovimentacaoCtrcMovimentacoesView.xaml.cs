/*
 * Code-behind for a CustomCrudUserControl; its constructor only builds the XAML-defined content
 * and adds no behaviour.
 */
using Otus.Infraestrutura.Exceptions;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.MovimentacoesCTRC.Views.MovimentacaoCtrcViewDetalhes
{
    public partial class MovimentacaoCtrcMovimentacoesView : CustomCrudUserControl
    {       
        public MovimentacaoCtrcMovimentacoesView()
        {
            InitializeComponent();
        }
    }
}
