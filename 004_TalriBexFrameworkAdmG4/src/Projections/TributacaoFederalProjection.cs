/*
 * Groups AdmG4 federal tax records by their IPI and PIS/COFINS ids and emits one Conversor record
 * per distinct pair. The public method fills a static list that the lookup helper searches. The
 * helper therefore only gives correct results during that call, after the list has been reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;

namespace TalriBex.FrameworkAdmG4.Projections
{
    public static class TributacaoFederalProjection
    {
        /// <summary>
        /// The list is reassigned at each call, so a list returned earlier is not changed by later
        /// calls.
        /// </summary>
        private static IList<TributacaoFederalConversao> _tributacoesFederaisConversao;

        public static IEnumerable<TributacaoFederalConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            int id = 0;

            _tributacoesFederaisConversao = new List<TributacaoFederalConversao>();
            foreach (TributacaoFederal tributacaoFederal in tributacoesFederais)
            {
                TributacaoFederalConversao tributacaoFederalConversao = ProjectModelAsConversao(tributacaoFederal);

                TributacaoFederalConversao tributacaoPisCofinsExistente = VerificaTributacaoPisCofinsExistente(tributacaoFederalConversao);

                if ( tributacaoPisCofinsExistente.IsNotNull() )
                {
                    // A duplicate is not emitted; the source record takes the id of the matching
                    // one instead. Example: inputs with pairs (1,2), (1,2), (1,3) get ids 1, 1 and
                    // 2, and only two records are returned, described "Tributação Federal N° 1"
                    // and "Tributação Federal N° 2".
                    tributacaoFederal.SetarId(tributacaoPisCofinsExistente.Id);
                    continue;
                }

                // The counter grows only for new pairs, so emitted ids run from 1 without gaps.
                ++id;
                tributacaoFederal.SetarId(id);
                tributacaoFederalConversao.SetarTributacaoFederal(id: tributacaoFederal.Id, statusCadastro: tributacaoFederal.Ativo, descricao: GerarDescricao(id));
                _tributacoesFederaisConversao.Add(tributacaoFederalConversao);
            }

            return _tributacoesFederaisConversao;
        }

        #region Métodos Privados

        private static TributacaoFederalConversao ProjectModelAsConversao(TributacaoFederal tributacaoFederal)
        {
            try
            {
                var tributacaoFederalConversao = new TributacaoFederalConversao();

                // These ids are read from the source TributacaoIpi and TributacaoPisCofins.
                // TributacaoIpiProjection calls SetarId on these same TributacaoIpi objects, so
                // the grouping here reflects its ids when it has run first.
                tributacaoFederalConversao.SetarTributacaoIpi(tributacaoFederal.TributacaoIpi.Id);
                tributacaoFederalConversao.SetarTributacaoPisCofins(tributacaoFederal.TributacaoPisCofins.Id);

                return tributacaoFederalConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tributacaoFederal);
                throw new Exception($"{ex.Message} - Código Tributação Federal - {tributacaoFederal.Id}", ex.InnerException);
            }
        }

        private static TributacaoFederalConversao VerificaTributacaoPisCofinsExistente(TributacaoFederalConversao tributacaoFederalConversao)
        {
            return _tributacoesFederaisConversao.FirstOrDefault(f => f.TributacaoIpi.Id == tributacaoFederalConversao.TributacaoIpi.Id &&
                                                                     f.TributacaoPisCofins.Id == tributacaoFederalConversao.TributacaoPisCofins.Id);
        }

        private static string GerarDescricao(int id) => $"Tributação Federal N° {id}";

        #endregion
    }
}
