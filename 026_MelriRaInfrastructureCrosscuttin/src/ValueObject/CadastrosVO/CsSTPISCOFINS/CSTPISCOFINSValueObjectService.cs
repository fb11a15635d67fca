/*
 * Gives the CSTs of PIS and COFINS by code and answers paged searches over them. Dados yields
 * every CST from the shared value-object repository. The lookup by code and the search both read
 * from it. The search turns each CST into a DTO whose flags come from the marker interfaces its
 * class implements.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// The CSTs of PIS and COFINS by code, and their search for the lists of fixed values.
    /// </summary>
    public class CSTPISCOFINSValueObjectService : IValueObjectService
    {
        /// <summary>
        /// Expression-bodied, so ObterTodos is called again on every access rather than stored in
        /// this class.
        /// </summary>
        internal static IEnumerable<CSTPISCOFINS> Dados => ValueObjectService<CSTPISCOFINS, CSTPISCOFINSValueObjectRepository>.ObterTodos();

        /// <summary>
        /// The CST with the code; null when none has it.
        /// </summary>
        public static ICSTPISCOFINS ObterCSTPISCOFINSPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);

        /// <summary>
        /// Instance member for IValueObjectService; it searches the full Dados set through the
        /// static helper.
        /// </summary>
        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) => Pesquisar(Dados, informacao, pagina, tamanho);

        /// <summary>
        /// Takes the set as a parameter so internal callers can search a subset. Each flag is a
        /// type test, so the CST with code 5 (an outgoing substitution class) gets IsSaida and
        /// IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita true and every other flag false.
        /// </summary>
        internal static Task<PaginaValueObjectDto> Pesquisar(IEnumerable<CSTPISCOFINS> dados, string informacao, short pagina, short tamanho) =>
            PesquisaValueObject.PesquisarAsync(dados, x => x.Codigo, x => x.Descricao, x => new CSTPISCOFINSDto
                {
                    Codigo = x.Codigo,
                    Descricao = x.Descricao,
                    IsSaida = x is ICSTPISCOFINSSaida,
                    IsCSTPISCOFINSTributado = x is ICSTPISCOFINSTributado,
                    IsCSTPISCOFINSNaoTributado = x is ICSTPISCOFINSNaoTributado,
                    IsCSTPISCOFINSNaoTributadoComNaturezaReceita = x is ICSTPISCOFINSNaoTributadoComNaturezaReceita,
                    IsCSTPISCOFINSSubstituicaoTributaria = x is ICSTPISCOFINSSubstituicaoTributaria,
                    IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita = x is ICSTPISCOFINSSubstituicaoTributariaComNaturezaReceita,
                    IsCSTPISCOFINSOutras = x is ICSTPISCOFINSOutras
                }, informacao, pagina, tamanho);
    }
}
