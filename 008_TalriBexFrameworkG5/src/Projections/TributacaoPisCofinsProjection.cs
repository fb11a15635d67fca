/*
 * Projects PIS/COFINS registrations into TributacaoPisCofinsConversao objects. Each gets a header
 * and four independent blocks: PIS inbound, PIS outbound, COFINS inbound and COFINS outbound.
 * Null-conditional reads fall back to zero, so absent source data becomes zero values instead of
 * an error. The list is built eagerly, one item at a time.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;

namespace TalriBex.FrameworkG5.Projections
{
    public static class TributacaoPisCofinsProjection
    {
        public static IEnumerable<TributacaoPisCofinsConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoPisCofins> tributacoesPisCofins)
        {
            var tributacoesPisCofinsConversao = new List<TributacaoPisCofinsConversao>();

            foreach (var tributacaoPisCofins in tributacoesPisCofins)
            {
                tributacoesPisCofinsConversao.Add(ProjectModelAsConversao(tributacaoPisCofins));
            }

            return tributacoesPisCofinsConversao;
        }

        private static TributacaoPisCofinsConversao ProjectModelAsConversao(TributacaoPisCofins tributacaoPisCofins)
        {
            try
            {
                var tributacaoPisCofinsConversao = new TributacaoPisCofinsConversao();

                // The active flag is always true here.
                tributacaoPisCofinsConversao
                    .SetarTributacaoPisCofins(tributacaoPisCofins.Id, true, tributacaoPisCofins.Descricao);

                // If TributacaoPisEntrada is null, every argument becomes 0. If only its
                // CstPisCofins is null, the CST becomes 0 while the percentages are still copied.
                // The fourth argument is always the literal 0.
                tributacaoPisCofinsConversao
                    .SetarTributacaoPisEntrada(tributacaoPisCofins.TributacaoPisEntrada?.CstPisCofins?.Codigo ?? 0,
                    tributacaoPisCofins.TributacaoPisEntrada?.PercentualBaseCalculo ?? 0
                    , tributacaoPisCofins.TributacaoPisEntrada?.Percentual ?? 0
                    , 0
                    , tributacaoPisCofins.TributacaoPisEntrada?.PercentualBaseCalculoSt ?? 0
                    , tributacaoPisCofins.TributacaoPisEntrada?.PercentualSt ?? 0);

                // The outbound call takes one more argument than the inbound one, and that extra
                // argument is always 0.
                tributacaoPisCofinsConversao
                    .SetarTributacaoPisSaida(tributacaoPisCofins.TributacaoPisSaida?.CstPisCofins?.Codigo ?? 0,
                    tributacaoPisCofins.TributacaoPisSaida?.PercentualBaseCalculo ?? 0
                    , tributacaoPisCofins.TributacaoPisSaida?.Percentual ?? 0
                    , 0
                    , tributacaoPisCofins.TributacaoPisSaida?.PercentualBaseCalculoSt ?? 0
                    , tributacaoPisCofins.TributacaoPisSaida?.PercentualSt ?? 0
                    , 0);

                // The PIS inbound fallback rules apply here to TributacaoCofinsEntrada.
                tributacaoPisCofinsConversao
                    .SetarTributacaoCofinsEntrada(tributacaoPisCofins.TributacaoCofinsEntrada?.CstPisCofins?.Codigo ?? 0,
                    tributacaoPisCofins.TributacaoCofinsEntrada?.PercentualBaseCalculo ?? 0
                    , tributacaoPisCofins.TributacaoCofinsEntrada?.Percentual ?? 0
                    , 0
                    , tributacaoPisCofins.TributacaoCofinsEntrada?.PercentualBaseCalculoSt ?? 0
                    , tributacaoPisCofins.TributacaoCofinsEntrada?.PercentualSt ?? 0);

                // This mirrors PIS outbound for TributacaoCofinsSaida, including the trailing 0.
                tributacaoPisCofinsConversao
                    .SetarTributacaoCofinsSaida(tributacaoPisCofins.TributacaoCofinsSaida?.CstPisCofins?.Codigo ?? 0,
                    tributacaoPisCofins.TributacaoCofinsSaida?.PercentualBaseCalculo ?? 0
                    , tributacaoPisCofins.TributacaoCofinsSaida?.Percentual ?? 0
                    , 0
                    , tributacaoPisCofins.TributacaoCofinsSaida?.PercentualBaseCalculoSt ?? 0
                    , tributacaoPisCofins.TributacaoCofinsSaida?.PercentualSt ?? 0
                    , 0);

                return tributacaoPisCofinsConversao;
            }
            catch (Exception exception)
            {
                // The source item is logged and the exception rethrown with the PIS/COFINS id
                // appended to the message.
                ErrorInfo.GerarLog(tributacaoPisCofins);
                throw new Exception($"{exception.Message} - Id Tributação Pis Cofins - {tributacaoPisCofins.Id}", exception.InnerException);
            }
        }
    }
}
