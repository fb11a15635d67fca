using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// The ICMS tax situations by code, and their search for the lists of fixed values.
    /// </summary>
    public class SituacaoTributariaValueObjectService : IValueObjectService
    {
        private static IEnumerable<SituacaoTributaria> Dados => ValueObjectService<SituacaoTributaria, SituacaoTributariaValueObjectRepository>.ObterTodos();

        /// <summary>
        /// The situation with the code: a CST for 0 to 90, a CSOSN for 101 to 900; null when none has
        /// it.
        /// </summary>
        public static SituacaoTributaria ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);

        /// <summary>
        /// The CSOSN with the code; null when none has it.
        /// </summary>
        public static SituacaoTributaria ObterPorCodigoCsosn(int codigo) => Dados.OfType<CSOSN>().FirstOrDefault(x => x.Codigo == codigo);

        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) =>
            PesquisaValueObject.PesquisarAsync(Dados, x => x.Codigo, x => x.Descricao, x => new SituacaoTributariaDto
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
