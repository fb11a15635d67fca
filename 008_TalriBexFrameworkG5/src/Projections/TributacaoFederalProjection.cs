/*
 * Maps each federal tax registration to a TributacaoFederalConversao carrying its id, description
 * and the ids of its linked IPI and PIS/COFINS registrations, which are copied as ids and not
 * projected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais;

namespace TalriBex.FrameworkG5.Projections
{
    public static class TributacaoFederalProjection
    {
        public static IEnumerable<TributacaoFederalConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            // ToList makes the projection eager, so a failing item throws here rather than later,
            // when the result is enumerated.
            return tributacoesFederais.Select(tributacaoFederal => ProjectModelAsConversao(tributacaoFederal)).ToList();
        }

        private static TributacaoFederalConversao ProjectModelAsConversao(TributacaoFederal tributacaoFederal)
        {
            try
            {
                var tributacaoFederalConversao = new TributacaoFederalConversao();

                // The second argument is always true, whatever the source holds.
                tributacaoFederalConversao.SetarTributacaoFederal(tributacaoFederal.Id, true, tributacaoFederal.Descricao);
                tributacaoFederalConversao.SetarTributacaoIpi(tributacaoFederal.TributacaoIpiId);
                tributacaoFederalConversao.SetarTributacaoPisCofins(tributacaoFederal.TributacaoPisCofinsId);

                return tributacaoFederalConversao;
            }
            catch (Exception exception)
            {
                // The source item is logged, then rethrown with its id appended to the message.
                ErrorInfo.GerarLog(tributacaoFederal);
                throw new Exception($"{exception.Message} - Id Tributação Federal - {tributacaoFederal.Id}", exception.InnerException);
            }


        }
    }
}
