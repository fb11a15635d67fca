/*
 * Volume filter whose type combo box holds only the FiltroMovimentacaoVolumeMovimentacaoSaida
 * option, selected on creation so a type is chosen from the start.
 */
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class MovimentacaoVolumeFiltroViewModel : FiltroViewModel
    {
        public MovimentacaoVolumeFiltroViewModel()
        {
            TipoComboBox.Adicionar(new FiltroMovimentacaoVolumeMovimentacaoSaida());
            TipoComboBox.PosicionarNoPrimeiro();
        }
    }
}
