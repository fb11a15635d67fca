/*
 * Binds the per-unit view model to the PIS/COFINS child contract, adding no behavior of its own.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSTributadoPorUnidadeViewModel : UnidadeViewModel, IPISCOFINSViewModel
    {
        public PISCOFINSTributadoPorUnidadeViewModel(TributacaoBaseDto dto) :
            base(dto)
        {
        }
    }
}
