/*
 * Object filter whose type combo box holds only the FiltroMovimentacaoObjetoMovimentacaoSaida
 * option, selected on creation so a type is chosen from the start.
 */
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class MovimentacaoObjetoFiltroViewModel : FiltroViewModel
    {
        public MovimentacaoObjetoFiltroViewModel()
        {
            TipoComboBox.Adicionar(new FiltroMovimentacaoObjetoMovimentacaoSaida());
            TipoComboBox.PosicionarNoPrimeiro();
        }
    }
}
