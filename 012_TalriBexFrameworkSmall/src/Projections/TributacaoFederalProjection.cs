/*
 * Converts federal tax records into a list without duplicates, keyed by the pair of IPI and
 * PIS/COFINS ids. The list method projects each record and checks it against the entries kept so
 * far, which live in a static field. A record that matches reuses that entry's Id; any other
 * record gets the next sequence number and is added.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSmall.Projections
{
    public static class TributacaoFederalProjection
    {
        /// <summary>
        /// Replaced with a new list at the start of each list call and read by the duplicate check,
        /// so that check only works during a list call.
        /// </summary>
        private static IList<TributacaoFederalConversao> _tributacoesFederaisConversao;

        public static IEnumerable<TributacaoFederalConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            var registro = 0;

            _tributacoesFederaisConversao = new List<TributacaoFederalConversao>();

            foreach (var tributacaoFederal in tributacoesFederais)
            {
                var tributacaoFederalConversao = ProjectModelAsConversao(tributacaoFederal);

                var tributacaoPisCofinsExistente = VerificaTributacaoPisCofinsExistente(tributacaoFederalConversao);

                if (tributacaoPisCofinsExistente.IsNotNull())
                {
                    // A duplicate gets the first match's Id on the input record and is left out of
                    // the result.
                    tributacaoFederal.SetarId(tributacaoPisCofinsExistente.Id);

                    continue;
                }

                // Numbers go up only for unique pairs: pairs (1,2), (1,2), (3,2) give the records
                // Ids 1, 1, 2 and two results.
                registro += 1;
                tributacaoFederal.SetarId(registro);

                tributacaoFederalConversao.SetarTributacaoFederal(tributacaoFederal.Id, tributacaoFederal.Ativo,
                    GerarDescricao(registro));

                _tributacoesFederaisConversao.Add(tributacaoFederalConversao);
            }

            return _tributacoesFederaisConversao;
        }

        private static TributacaoFederalConversao ProjectModelAsConversao(TributacaoFederal tributacaoFederal)
        {
            var tributacaoFederalConversao = new TributacaoFederalConversao();

            // A missing IPI or PIS/COFINS entry counts as id 0, so records lacking both compare
            // equal.
            tributacaoFederalConversao.SetarTributacaoIpi(tributacaoFederal.TributacaoIpi?.Id ?? 0);
            tributacaoFederalConversao.SetarTributacaoPisCofins(tributacaoFederal.TributacaoPisCofins?.Id ?? 0);

            return tributacaoFederalConversao;
        }

        private static TributacaoFederalConversao VerificaTributacaoPisCofinsExistente(TributacaoFederalConversao tributacaoFederalConversao)
        {
            return _tributacoesFederaisConversao.FirstOrDefault(f => f.TributacaoIpi.Id == tributacaoFederalConversao.TributacaoIpi.Id &&
                f.TributacaoPisCofins.Id == tributacaoFederalConversao.TributacaoPisCofins.Id);
        }

        private static string GerarDescricao(int id) => $"Tributação Federal N° {id}";
    }
}
