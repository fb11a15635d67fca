/*
 * Builds a deduplicated list of IPI tax conversions from federal tax records, each with a readable
 * description. Each record's IPI part is projected into entry and exit settings and compared with
 * the entries already kept in a static list. A repeat takes the matching entry's Id; a new
 * combination is numbered, described and added. Descriptions are built from the CST and the
 * percentage of both sides.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSmall.Projections
{
    public static class TributacaoIpiProjection
    {
        /// <summary>
        /// Reset on each list call and searched by the duplicate check.
        /// </summary>
        private static IList<TributacaoIpiConversao> _tributacoesIpiConversao;

        public static IEnumerable<TributacaoIpiConversao> ProjectListIpiModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            var registro = 0;

            _tributacoesIpiConversao = new List<TributacaoIpiConversao>();

            foreach (var tributacaoFederal in tributacoesFederais)
            {
                // Every record must carry a TributacaoIpi with IpiEntrada and IpiSaida, because
                // they are read without null checks.
                var tributacaoIpi = tributacaoFederal.TributacaoIpi;

                var tributacaoIpiConversao = ProjectModelAsConversao(tributacaoIpi);

                var tributacaoIpiExistente = VerificaTributacaoIpiExistente(tributacaoIpiConversao);

                if (tributacaoIpiExistente.IsNotNull())
                {
                    // A repeat takes the kept entry's Id and is not added again; numbering
                    // continues only for new combinations.
                    tributacaoIpi.SetarId(tributacaoIpiExistente.Id);
                    continue;
                }

                registro += 1;
                tributacaoIpi.SetarId(registro);

                var descricao = GerarDescricao(tributacaoIpiConversao.IpiEntrada, tributacaoIpiConversao.IpiSaida);

                tributacaoIpiConversao.SetarTributacaoIpi(tributacaoIpi.Id, tributacaoIpi.Ativo, descricao);

                _tributacoesIpiConversao.Add(tributacaoIpiConversao);
            }

            return _tributacoesIpiConversao;
        }

        private static TributacaoIpiConversao ProjectModelAsConversao(TributacaoIpi tributacaoIpi)
        {
            var ipiConversao = new TributacaoIpiConversao();

            ipiConversao.SetarIpiEntrada(tributacaoIpi.IpiEntrada.Cst, tributacaoIpi.IpiEntrada.PercentualBaseCalculo, tributacaoIpi.IpiEntrada.Percentual, decimal.Zero, tributacaoIpi.IpiEntrada.CodigoEnquadramento);
            ipiConversao.SetarIpiSaida(tributacaoIpi.IpiSaida.Cst, tributacaoIpi.IpiSaida.PercentualBaseCalculo, tributacaoIpi.IpiSaida.Percentual, decimal.Zero, tributacaoIpi.IpiSaida.CodigoEnquadramento);

            return ipiConversao;
        }

        private static TributacaoIpiConversao VerificaTributacaoIpiExistente(TributacaoIpiConversao tributacaoIpiConversao)
        {
            var ipiEntrada = tributacaoIpiConversao.IpiEntrada;
            var ipiSaida = tributacaoIpiConversao.IpiSaida;

            // Equality uses only the CST code and percentage of both sides, so records that differ
            // only in base percentage or enquadramento code merge.
            return _tributacoesIpiConversao.FirstOrDefault(f => f.IpiEntrada.CodigoCst == ipiEntrada.CodigoCst &&
                                                                f.IpiEntrada.Percentual == ipiEntrada.Percentual &&
                                                                f.IpiSaida.CodigoCst == ipiSaida.CodigoCst &&
                                                                f.IpiSaida.Percentual == ipiSaida.Percentual);
        }

        /// <summary>
        /// For entry CST 1 at 5% and exit CST 2 at 0% the text is "Tributação Ipi - Cst Entrada - 1
        /// - 5% e Cst Saida - 2".
        /// </summary>
        private static string GerarDescricao(Ipi ipiEntrada, Ipi ipiSaida) => $"Tributação Ipi -" +
                                                                              $"{ObterDescricaoCst(ipiEntrada.CodigoCst, TipoCstIpi.Entrada)}{ObterDescricaoPercentual(ipiEntrada.Percentual)} e" +
                                                                              $"{ObterDescricaoCst(ipiSaida.CodigoCst, TipoCstIpi.Saida)}{ObterDescricaoPercentual(ipiSaida.Percentual)}";

        private static string ObterDescricaoCst(int cst, TipoCstIpi tipoCstIpi) => $" Cst {tipoCstIpi} - {cst}";

        private static string ObterDescricaoPercentual(decimal percentual)
        {
            // A zero or negative rate adds nothing to the description.
            if (percentual <= decimal.Zero)
                return string.Empty;

            // The decimal keeps its stored scale and uses the current culture, so 5.00 prints as
            // 5.00, not 5.
            return $" - {percentual}%";
        }
    }
}
