/*
 * Lists the CSTs of ICMS of the normal regime for the fixed-value search. Every tax situation is
 * taken from SituacaoTributariaValueObjectRepository through ValueObjectService.ObterTodos, and
 * OfType<CSTICMS> drops the CSOSNs of Simples Nacional. PesquisaValueObject.PesquisarAsync then
 * runs the search with the code and description selectors and turns each match into a CSTICMSDto
 * whose flags come from the marker interfaces.
 */
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// The search of the CSTs of ICMS for the lists of fixed values.
    /// </summary>
    public class CSTICMSValueObjectService : IValueObjectService
    {
        /// <summary>
        /// Each flag is an is test on one marker interface. CST10 implements
        /// ITributadoComSubstituicaoTributaria, so that flag is set for it. The interfaces of
        /// CST20, CST60, CST70 and the fuel CSTs have no flag here, so no flag reports them.
        /// </summary>
        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) =>
            PesquisaValueObject.PesquisarAsync(ValueObjectService<SituacaoTributaria, SituacaoTributariaValueObjectRepository>.ObterTodos().OfType<CSTICMS>(),
                x => x.Codigo, x => x.Descricao, x => new CSTICMSDto
            {
                Codigo = x.Codigo,
                Descricao = x.Descricao,
                IsTributado = x is ITributado,
                IsNaoTributado = x is INaoTributado,
                IsTributadoComSubstituicaoTributaria = x is ITributadoComSubstituicaoTributaria,
                IsSubstituicaoTributaria = x is ISubstituicaoTributaria,
                IsTributadoComDiferimentoEReducaoBaseCalculo = x is ITributadoComDiferimentoEReducaoBaseCalculo,
                IsTributadoSimplesNacional = x is ITributadoSimplesNacional,
                IsSubstituicaoTributariaSimplesNacional = x is ISubstituicaoTributariaSimplesNacional,
                IsTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional = x is ITributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional
            }, informacao, pagina, tamanho);
    }
}
