/*
 * Item filter whose type combo box holds only the FiltroMovimentacaoItemMovimentacaoSaida option,
 * selected on creation so a type is chosen from the start.
 */
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class MovimentacaoItemFiltroViewModel : FiltroViewModel
    {
        public MovimentacaoItemFiltroViewModel()
        {
            TipoComboBox.Adicionar(new FiltroMovimentacaoItemMovimentacaoSaida());
            TipoComboBox.PosicionarNoPrimeiro();
        }
    }
}
