/*
 * Binds the generic taxed view model to the PIS/COFINS child contract. PISCOFINSOutrasViewModel
 * and the substitution view models derive from it.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSTributadoPercentualViewModel : TributacaoBaseViewModel, IPISCOFINSViewModel
    {
        public PISCOFINSTributadoPercentualViewModel(TributacaoBaseDto dto) : 
            base(dto)
        {
        }
    }
}
