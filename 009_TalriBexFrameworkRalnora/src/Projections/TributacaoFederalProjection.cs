/*
 * Turns federal-tax models into TributacaoFederalConversao objects, merging inputs that share the
 * same pair of IPI and PIS/COFINS ids. A static list holds the results built so far. It is reset
 * at the start of each list call and searched by VerificaTributacaoPisCofinsExistente before each
 * new item is added. Ids are numbered from 1 and written back into the input models. Merged inputs
 * receive the Id of the earlier match.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.ServiceRalnora.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections
{
    public static class TributacaoFederalProjection
    {
        /// <summary>
        /// Shared between ProjectListModelAsConversao and VerificaTributacaoPisCofinsExistente, and
        /// replaced with a new list on each list call.
        /// </summary>
        private static IList<TributacaoFederalConversao> _tributacoesFederaisConversao;

        public static IEnumerable<TributacaoFederalConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            var idTributo = 0;

            _tributacoesFederaisConversao = new List<TributacaoFederalConversao>();

            foreach (var tributacaoFederal in tributacoesFederais)
            {
                var tributacaoFederalConversao = ProjectModelAsConversao(tributacaoFederal);

                // Inputs (IPI 1, PIS 2), (IPI 1, PIS 2), (IPI 3, PIS 2) give Ids 1, 1 and 2, and
                // two results. The second input reuses the first result's Id.
                var tributacaoFederalConversaoExistente = VerificaTributacaoPisCofinsExistente(tributacaoFederalConversao);

                if (tributacaoFederalConversaoExistente.IsNotNull())
                {
                    // A duplicate gives its input the matching result's Id and adds nothing to the
                    // list.
                    tributacaoFederal.SetarId(tributacaoFederalConversaoExistente.Id);

                    continue;
                }

                idTributo++;

                tributacaoFederal.SetarId(idTributo);

                // The description carries the same running number, for example "Tributação Federal
                // N° 2".
                tributacaoFederalConversao.SetarTributacaoFederal(tributacaoFederal.Id, tributacaoFederal.Ativo, GerarDescricao(idTributo));

                _tributacoesFederaisConversao.Add(tributacaoFederalConversao);
            }

            return _tributacoesFederaisConversao;
        }

        private static TributacaoFederalConversao ProjectModelAsConversao(TributacaoFederal tributacaoFederal)
        {
            var tributacaoFederalConversao = new TributacaoFederalConversao();

            // A missing IPI or PIS/COFINS taxation is recorded as id 0, so all inputs lacking one
            // compare equal on that part.
            tributacaoFederalConversao.SetarTributacaoIpi(tributacaoFederal.TributacaoIpi?.Id ?? 0);
            tributacaoFederalConversao.SetarTributacaoPisCofins(tributacaoFederal.TributacaoPisCofins?.Id ?? 0);

            return tributacaoFederalConversao;
        }

        private static TributacaoFederalConversao VerificaTributacaoPisCofinsExistente(TributacaoFederalConversao tributacaoFederalConversao)
        {
            // Matches only when both ids are equal, and returns null when no earlier result
            // matches.
            return _tributacoesFederaisConversao.FirstOrDefault(f => f.TributacaoIpi.Id == tributacaoFederalConversao.TributacaoIpi.Id
                                                                  && f.TributacaoPisCofins.Id == tributacaoFederalConversao.TributacaoPisCofins.Id);
        }

        private static string GerarDescricao(int id)
        {
            return $"Tributação Federal N° {id}";
        }
    }
}
