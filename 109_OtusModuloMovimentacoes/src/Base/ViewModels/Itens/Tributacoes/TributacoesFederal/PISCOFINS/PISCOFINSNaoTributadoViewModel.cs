/*
 * Adapts the generic untaxed view model to the PIS/COFINS child contract, with a Totalizar that
 * does nothing.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSNaoTributadoViewModel : NaoTributadoViewModel, IPISCOFINSViewModel
    {
        public PISCOFINSNaoTributadoViewModel(TributacaoBaseDto dto)
            : base(dto)
        {
        }

        public void Totalizar(TributacaoBaseDto tributacao)
        {
            // Não tem necessidade !
        }
    }
}
