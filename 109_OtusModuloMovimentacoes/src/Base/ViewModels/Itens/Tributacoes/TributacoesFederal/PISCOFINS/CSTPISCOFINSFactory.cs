/*
 * Picks the CST view model for a PIS/COFINS DTO from its CST flags, tested in a fixed order where
 * the first match wins. A taxed CST splits on ValorUnidade: 0.5 gives the per-unit view model,
 * while 0 gives the percentage one. Any CST matching no flag falls through to the non-taxed view
 * model.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class CSTPISCOFINSFactory
    {
        public IPISCOFINSViewModel Criar(PISCOFINSDto dto)
        {
            if (dto.CstPISCOFINS.IsCSTPISCOFINSTributado)
            {
                return dto.ValorUnidade > decimal.Zero ? (IPISCOFINSViewModel)new PISCOFINSTributadoPorUnidadeViewModel(dto) :
                                                         new PISCOFINSTributadoPercentualViewModel(dto);
            }

            if (dto.CstPISCOFINS.IsCSTPISCOFINSOutras)
            {
                return new PISCOFINSOutrasViewModel(dto);
            }

            if (dto.CstPISCOFINS.IsCSTPISCOFINSSubstituicaoTributaria)
            {
                return new PISCOFINSSubstituicaoTributariaViewModel(dto);
            }

            if (dto.CstPISCOFINS.IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita)
            {
                return new PISCOFINSSubstituicaoTributariaNaturezaReceitaViewModel(dto);
            }

            if (dto.CstPISCOFINS.IsCSTPISCOFINSNaoTributadoComNaturezaReceita)
            {
                return new PISCOFINSNaoTributadoNaturezaReceitaViewModel(dto);
            }

            return new PISCOFINSNaoTributadoViewModel(dto);
        }
    }
}
