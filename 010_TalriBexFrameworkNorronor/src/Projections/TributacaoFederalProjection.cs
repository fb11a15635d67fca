/*
 * Turns external federal-tax records into a deduplicated list of TributacaoFederalConversao, one
 * entry per distinct pair of IPI and PIS/COFINS ids. The list lives in a static field that
 * ProjectListModelAsConversao replaces at the start of each call and that
 * VerificaTributacaoPisCofinsExistente searches, so that lookup is only meaningful inside that
 * loop. Each input record gets an id written back through SetarId, pointing either at the entry it
 * matched or at a newly numbered one.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class TributacaoFederalProjection
    {
        #region [ VARIÁVEIS ]

        private static IList<TributacaoFederalConversao> _tributacoesFederaisConversao;

        #endregion [ VARIÁVEIS ]

        #region [ Métodos Auxiliares ]

        public static IEnumerable<TributacaoFederalConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            // Numbering restarts at 1 on each call and advances only when a record opens a new
            // entry; inputs with pairs (1,2), (1,2), (3,2) get ids 1, 1, 2, and the list holds two
            // entries described N° 1 and N° 2.
            var codigoSequencial = 0;
            _tributacoesFederaisConversao = new List<TributacaoFederalConversao>();

            foreach (var tributacaoFederal in tributacoesFederais)
            {
                var tributacaoFederalConversao = ProjectModelAsConversao(tributacaoFederal);

                var tributacaoPisCofinsExistente = VerificaTributacaoPisCofinsExistente(tributacaoFederalConversao);
                if (tributacaoPisCofinsExistente.IsNotNull())
                {
                    tributacaoFederal.SetarId(tributacaoPisCofinsExistente.Id);
                }
                else
                {
                    ++codigoSequencial;

                    tributacaoFederal.SetarId(codigoSequencial);

                    // The entry's id and the number in its description both come from
                    // codigoSequencial, so a later matching record receives this same id.
                    tributacaoFederalConversao.SetarTributacaoFederal(tributacaoFederal.Id, tributacaoFederal.Ativo, GerarDescricao(codigoSequencial));

                    _tributacoesFederaisConversao.Add(tributacaoFederalConversao);
                }
            }

            return _tributacoesFederaisConversao;
        }

        /// <summary>
        /// Método que projeta os dados para a entidade tributação federal para a conversão
        /// </summary>
        /// <param name="tributacaoFederal">Objeto recebido do sistema externo</param>
        /// <returns></returns>
        private static TributacaoFederalConversao ProjectModelAsConversao(TributacaoFederal tributacaoFederal)
        {
            var tributacaoFederalConversao = new TributacaoFederalConversao();
            // A missing IPI or PIS/COFINS object counts as id 0, so records lacking both end up
            // sharing one entry with pair (0,0).
            tributacaoFederalConversao.SetarTributacaoIpi(tributacaoFederal.TributacaoIpi?.Id ?? 0);
            tributacaoFederalConversao.SetarTributacaoPisCofins(tributacaoFederal.TributacaoPisCofins?.Id ?? 0);

            return tributacaoFederalConversao;
        }

        /// <summary>
        /// Método responsável por verificar se existe já uma tributacção Pis Cofins cadastrada
        /// </summary>
        /// <param name="tributacaoFederalConversao">Objeto atualizado a ser comparado</param>
        /// <returns></returns>
        private static TributacaoFederalConversao VerificaTributacaoPisCofinsExistente(TributacaoFederalConversao tributacaoFederalConversao)
        {
            // Matches on both the IPI id and the PIS/COFINS id; the first entry added with that
            // pair is the one returned.
            return _tributacoesFederaisConversao.FirstOrDefault(f => f.TributacaoIpi.Id == tributacaoFederalConversao.TributacaoIpi.Id &&
                                                                     f.TributacaoPisCofins.Id == tributacaoFederalConversao.TributacaoPisCofins.Id);
        }

        /// <summary>
        /// Método responsável por gerar a descrição da conversão de tributação federal
        /// </summary>
        /// <param name="id">Id do item convertido</param>
        /// <returns></returns>
        private static string GerarDescricao(int id)
        {
            return $"Tributação Federal N° {id}";
        }

        #endregion [ Métodos Auxiliares ]
    }
}
