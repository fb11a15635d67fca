/*
 * Reuses the percentage PIS/COFINS view model without changes, as a separate type.
 */
using MelriRa.Application.Main.Dto.Cadastros;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSSubstituicaoTributariaViewModel : PISCOFINSTributadoPercentualViewModel
    {
        public PISCOFINSSubstituicaoTributariaViewModel(TributacaoBaseDto dto) : 
            base(dto)
        {
        }
    }
}
