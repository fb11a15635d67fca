/*
 * Builds a deduplicated list of IPI taxations from federal taxations and writes each entry's id
 * back onto the source TributacaoIpi. For each source it builds a candidate conversion and looks
 * in the static list for an entry with matching entry and exit CST codes, percentages and unit
 * values. On a match the source reuses that entry's id; otherwise the candidate is numbered,
 * described and added. Ids start at 1 on each call and follow the order in which distinct
 * combinations first appear.
 */
namespace TalriBex.FrameworkRalnora.Projections
{
    using System.Collections.Generic;
    using System.Linq;
    using TalriBex.Framework.Helpers;
    using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
    using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
    using TalriBex.Framework.Models.Enums.TributacoesFederais;
    using TalriBex.ServiceRalnora.Objects.Estoques;

    public static class TributacaoIpiProjection
    {
        /// <summary>
        /// Rebuilt at the start of every ProjectListIpiModelAsConversao call and searched by
        /// VerificaTributacaoIpiExistente, so that helper is only meaningful during such a call.
        /// </summary>
        private static IList<TributacaoIpiConversao> _tributacoesIpiConversao;

        public static IEnumerable<TributacaoIpiConversao> ProjectListIpiModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            var identificadorTributacao = 0;
            _tributacoesIpiConversao = new List<TributacaoIpiConversao>();
            foreach (var tributacaoFederal in tributacoesFederais)
            {
                var tributacaoIpiRalnora = tributacaoFederal.TributacaoIpi;
                var tributacaoIpiConversao = ProjectModelAsConversao(tributacaoIpiRalnora);
                // Example: for sources A, B, A where the first and third match, the ids set are 1,
                // 2, 1 and the returned list has two entries.
                var tributacaoIpiExistente = VerificaTributacaoIpiExistente(tributacaoIpiConversao);

                if (tributacaoIpiExistente.IsNotNull())
                {
                    // Only the source object changes here. It takes the matching entry's id, the
                    // candidate is dropped and the counter does not advance.
                    tributacaoIpiRalnora.SetarId(tributacaoIpiExistente.Id);
                }
                else
                {
                    identificadorTributacao++;
                    // The description is built from the candidate's converted sides, and its id
                    // and Ativo are read back from the source after SetarId.
                    tributacaoIpiRalnora.SetarId(identificadorTributacao);
                    var descricao = GerarDescricao(tributacaoIpiConversao.IpiEntrada, tributacaoIpiConversao.IpiSaida);
                    tributacaoIpiConversao.SetarTributacaoIpi(tributacaoIpiRalnora.Id, tributacaoIpiRalnora.Ativo, descricao);
                    _tributacoesIpiConversao.Add(tributacaoIpiConversao);
                }
            }

            return _tributacoesIpiConversao;
        }

        private static TributacaoIpiConversao ProjectModelAsConversao(TributacaoIpi tributacaoIpi)
        {
            var tributacaoIpiConversao = new TributacaoIpiConversao();
            tributacaoIpiConversao.SetarIpiEntrada(
                cst: tributacaoIpi.IpiEntrada.Cst,
                percentualBaseCalculo: tributacaoIpi.IpiEntrada.PercentualBaseCalculo,
                percentual: tributacaoIpi.IpiEntrada.Percentual,
                valorUnidade: tributacaoIpi.IpiEntrada.ValorUnidade,
                codigoEnquadramento: tributacaoIpi.IpiEntrada.CodigoEnquadramento
            );
            tributacaoIpiConversao.SetarIpiSaida(
                cst: tributacaoIpi.IpiSaida.Cst,
                percentualBaseCalculo: tributacaoIpi.IpiSaida.PercentualBaseCalculo,
                percentual: tributacaoIpi.IpiSaida.Percentual,
                valorUnidade: tributacaoIpi.IpiSaida.ValorUnidade,
                codigoEnquadramento: tributacaoIpi.IpiSaida.CodigoEnquadramento
            );
            return tributacaoIpiConversao;
        }

        private static TributacaoIpiConversao VerificaTributacaoIpiExistente(TributacaoIpiConversao tributacaoIpiConversao)
        {
            var ipiEntrada = tributacaoIpiConversao.IpiEntrada;
            var ipiSaida = tributacaoIpiConversao.IpiSaida;
            // Matching uses exact equality on six fields only, so candidates that differ only in
            // PercentualBaseCalculo or CodigoEnquadramento count as the same entry.
            return _tributacoesIpiConversao.FirstOrDefault(f =>
                f.IpiEntrada.CodigoCst == ipiEntrada.CodigoCst &&
                f.IpiEntrada.Percentual == ipiEntrada.Percentual &&
                f.IpiEntrada.ValorUnidade == ipiEntrada.ValorUnidade &&
                f.IpiSaida.CodigoCst == ipiSaida.CodigoCst &&
                f.IpiSaida.Percentual == ipiSaida.Percentual &&
                f.IpiSaida.ValorUnidade == ipiSaida.ValorUnidade
            );
        }

        private static string GerarDescricao(Ipi ipiEntrada, Ipi ipiSaida)
        {
            // Example: entry CST 50 with Percentual 5 and exit CST 99 with all values at 0 give
            // "Tributação Ipi - Cst Entrada - 50 - 5% e Cst Saida - 99". Parts for a zero
            // percentage or unit value are left out.
            return $"Tributação Ipi -{ObterDescricaoCst(ipiEntrada.CodigoCst, TipoCstIpi.Entrada)}" +
                $"{ObterDescricaoPercentual(ipiEntrada.Percentual)}" +
                $"{ObterDescricaoValorUnidade(ipiEntrada.ValorUnidade)} e" +
                $"{ObterDescricaoCst(ipiSaida.CodigoCst, TipoCstIpi.Saida)}" +
                $"{ObterDescricaoPercentual(ipiSaida.Percentual)}" +
                $"{ObterDescricaoValorUnidade(ipiSaida.ValorUnidade)}";
        }

        private static string ObterDescricaoCst(int cst, TipoCstIpi tipoCstIpi)
        {
            // The enum prints as its member name. The leading space separates the text from the
            // preceding dash or "e".
            return $" Cst {tipoCstIpi} - {cst}";
        }

        private static string ObterDescricaoPercentual(decimal percentual)
        {
            // Values at or below 0 add nothing, so a zero rate leaves no trace in the description.
            return percentual <= 0 ? string.Empty : $" - {percentual}%";
        }

        private static string ObterDescricaoValorUnidade(decimal valorUnidade)
        {
            // Same rule as the percentage part, but without the percent sign.
            return valorUnidade <= 0 ? string.Empty : $" - {valorUnidade}";
        }
    }
}
