/*
 * Reuses the percentage PIS/COFINS view model unchanged, adding only a distinct type name.
 */
using MelriRa.Application.Main.Dto.Cadastros;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSOutrasViewModel : PISCOFINSTributadoPercentualViewModel
    {
        public PISCOFINSOutrasViewModel(TributacaoBaseDto dto) : 
            base(dto)
        {
        }
    }
}
