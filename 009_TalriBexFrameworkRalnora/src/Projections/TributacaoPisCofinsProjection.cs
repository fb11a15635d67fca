/*
 * Builds a deduplicated list of PIS/COFINS taxations from federal taxations and writes each
 * entry's id back onto the source TributacaoPisCofins. Each source becomes a candidate with four
 * sides: PIS entry, PIS exit, COFINS entry and COFINS exit. The candidate is compared with entries
 * already in a static list and is either mapped to the matching entry's id or numbered, described
 * and appended. Ids begin at 1 on every call and follow the first appearance of each distinct
 * combination. The static list is replaced on each call, so lookups see only the current call's
 * entries.
 */
namespace TalriBex.FrameworkRalnora.Projections
{
    using TalriBex.Framework.Helpers;
    using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
    using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
    using TalriBex.Framework.Models.Enums.TributacoesFederais;
    using TalriBex.ServiceRalnora.Objects.Estoques;
    using System.Collections.Generic;
    using System.Linq;

    public static class TributacaoPisCofinsProjection
    {
        /// <summary>
        /// Shared between ProjectListPisCofinsModelAsConversao and
        /// VerificaTributacaoPisCofinsExistente. The list a call returns is the same instance that
        /// call filled.
        /// </summary>
        private static IList<TributacaoPisCofinsConversao> _tributacoesPisCofinsConversao;

        public static IEnumerable<TributacaoPisCofinsConversao> ProjectListPisCofinsModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            var identificadorTributacao = 0;
            _tributacoesPisCofinsConversao = new List<TributacaoPisCofinsConversao>();
            foreach (var tributacaoFederal in tributacoesFederais)
            {
                var tributacaoPisCofins = tributacaoFederal.TributacaoPisCofins;
                var tributacaoPisCofinsConversao = ProjectModelAsConversao(tributacaoPisCofins);
                // Example: with three sources where only the second and third match on every
                // compared field, the ids become 1, 2, 2 and two entries are returned.
                var tributacaoPisCofinsExistente = VerificaTributacaoPisCofinsExistente(tributacaoPisCofinsConversao);

                if (tributacaoPisCofinsExistente.IsNotNull())
                {
                    // On a match the candidate is discarded. The entry keeps the Ativo value and
                    // description taken from the first source that created it.
                    tributacaoPisCofins.SetarId(tributacaoPisCofinsExistente.Id);
                }
                else
                {
                    // The counter advances only for new combinations, so ids in the returned list
                    // are consecutive with no gaps.
                    identificadorTributacao++;
                    tributacaoPisCofins.SetarId(identificadorTributacao);
                    // The id and Ativo are read from the source after SetarId, and the description
                    // is built from the candidate's four converted sides.
                    tributacaoPisCofinsConversao.SetarTributacaoPisCofins(tributacaoPisCofins.Id, tributacaoPisCofins.Ativo, 
                        GerarDescricao(tributacaoPisCofinsConversao.PisEntrada, tributacaoPisCofinsConversao.PisSaida, 
                        tributacaoPisCofinsConversao.CofinsEntrada, tributacaoPisCofinsConversao.CofinsSaida));
                    _tributacoesPisCofinsConversao.Add(tributacaoPisCofinsConversao);
                }
            }

            return _tributacoesPisCofinsConversao;
        }

        private static TributacaoPisCofinsConversao ProjectModelAsConversao(TributacaoPisCofins tributacaoPisCofins)
        {
            var tributacaoPisCofinsConversao = new TributacaoPisCofinsConversao();
            // On every side valorPercentual is fixed at 0, and the source's
            // PercentualBaseCalculoSt and PercentualSt go to percentualSt and aliquotaSt. The two
            // exit sides also get a situation id of 0.
            tributacaoPisCofinsConversao.SetarTributacaoPisEntrada(
                cst: tributacaoPisCofins.PisEntrada.Cst,
                percentualBaseCalculo: tributacaoPisCofins.PisEntrada.PercentualBaseCalculo,
                percentual: tributacaoPisCofins.PisEntrada.Percentual,
                valorPercentual: 0,
                percentualSt: tributacaoPisCofins.PisEntrada.PercentualBaseCalculoSt,
                aliquotaSt: tributacaoPisCofins.PisEntrada.PercentualSt
            );
            tributacaoPisCofinsConversao.SetarTributacaoPisSaida(
                cst: tributacaoPisCofins.PisSaida.Cst,
                percentualBaseCalculo: tributacaoPisCofins.PisSaida.PercentualBaseCalculo,
                percentual: tributacaoPisCofins.PisSaida.Percentual,
                valorPercentual: 0,
                percentualSt: tributacaoPisCofins.PisSaida.PercentualBaseCalculoSt,
                aliquotaSt: tributacaoPisCofins.PisSaida.PercentualSt,
                idSitPissst: 0
            );
            tributacaoPisCofinsConversao.SetarTributacaoCofinsEntrada(
                cst: tributacaoPisCofins.CofinsEntrada.Cst,
                percentualBaseCalculo: tributacaoPisCofins.CofinsEntrada.PercentualBaseCalculo,
                percentual: tributacaoPisCofins.CofinsEntrada.Percentual,
                valorPercentual: 0,
                percentualSt: tributacaoPisCofins.CofinsEntrada.PercentualBaseCalculoSt,
                aliquotaSt: tributacaoPisCofins.CofinsEntrada.PercentualSt
            );
            tributacaoPisCofinsConversao.SetarTributacaoCofinsSaida(
                cst: tributacaoPisCofins.CofinsSaida.Cst,
                percentualBaseCalculo: tributacaoPisCofins.CofinsSaida.PercentualBaseCalculo,
                percentual: tributacaoPisCofins.CofinsSaida.Percentual,
                valorPercentual: 0,
                percentualSt: tributacaoPisCofins.CofinsSaida.PercentualBaseCalculoSt,
                aliquotaSt: tributacaoPisCofins.CofinsSaida.PercentualSt,
                idSitCofinsSt: 0
            );
            return tributacaoPisCofinsConversao;
        }

        private static TributacaoPisCofinsConversao VerificaTributacaoPisCofinsExistente(TributacaoPisCofinsConversao tributacaoPisCofinsConversao)
        {
            var pisEntrada = tributacaoPisCofinsConversao.PisEntrada;
            var pisSaida = tributacaoPisCofinsConversao.PisSaida;
            var cofinsEntrada = tributacaoPisCofinsConversao.CofinsEntrada;
            var cofinsSaida = tributacaoPisCofinsConversao.CofinsSaida;
            // Matches on CST code, base-calculation percentage, percentage and substitution
            // base-calculation percentage for all four sides, using exact decimal equality. No
            // other field of a side takes part in the comparison.
            return _tributacoesPisCofinsConversao.FirstOrDefault(f =>
                f.PisEntrada.CodigoCst == pisEntrada.CodigoCst &&
                f.PisEntrada.PercentualBaseCalculo == pisEntrada.PercentualBaseCalculo &&
                f.PisEntrada.Percentual == pisEntrada.Percentual &&
                f.PisEntrada.PercentualBaseCalculoSubstituicaoTributaria == pisEntrada.PercentualBaseCalculoSubstituicaoTributaria &&
                f.PisSaida.CodigoCst == pisSaida.CodigoCst &&
                f.PisSaida.PercentualBaseCalculo == pisSaida.PercentualBaseCalculo &&
                f.PisSaida.Percentual == pisSaida.Percentual &&
                f.PisSaida.PercentualBaseCalculoSubstituicaoTributaria == pisSaida.PercentualBaseCalculoSubstituicaoTributaria &&
                f.CofinsEntrada.CodigoCst == cofinsEntrada.CodigoCst &&
                f.CofinsEntrada.PercentualBaseCalculo == cofinsEntrada.PercentualBaseCalculo &&
                f.CofinsEntrada.Percentual == cofinsEntrada.Percentual &&
                f.CofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria == cofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria &&
                f.CofinsSaida.CodigoCst == cofinsSaida.CodigoCst &&
                f.CofinsSaida.PercentualBaseCalculo == cofinsSaida.PercentualBaseCalculo &&
                f.CofinsSaida.Percentual == cofinsSaida.Percentual &&
                f.CofinsSaida.PercentualBaseCalculoSubstituicaoTributaria == cofinsSaida.PercentualBaseCalculoSubstituicaoTributaria
            );
        }

        private static string GerarDescricao(PisCofins pisEntrada, PisCofins pisSaida, PisCofins cofinsEntrada, PisCofins cofinsSaida)
        {
            // Example: PIS entry CST 50 at 2, PIS exit CST 1 at 0, COFINS entry CST 50 at 3 and
            // COFINS exit CST 1 at 0 give "Tributação Pis - Cst Entrada - 50 - 2% e Cst Saida - 1
            // Tributação Cofins - Cst Entrada - 50 - 3% e Cst Saida - 1".
            return $"Tributação Pis -{ObterDescricaoCst(pisEntrada.CodigoCst, TipoCstPisCofins.Entrada)}" +
                $"{ObterDescricaoPercentual(pisEntrada.Percentual)} e" +
                $"{ObterDescricaoCst(pisSaida.CodigoCst, TipoCstPisCofins.Saida)}" +
                $"{ObterDescricaoPercentual(pisSaida.Percentual)}" +
                $" Tributação Cofins -{ObterDescricaoCst(cofinsEntrada.CodigoCst, TipoCstPisCofins.Entrada)}" +
                $"{ObterDescricaoPercentual(cofinsEntrada.Percentual)} e" +
                $"{ObterDescricaoCst(cofinsSaida.CodigoCst, TipoCstPisCofins.Saida)}" +
                $"{ObterDescricaoPercentual(cofinsSaida.Percentual)}";
        }

        private static string ObterDescricaoCst(int cst, TipoCstPisCofins tipoCstIpi)
        {
            // Prints the enum member name after a leading space, such as " Cst Saida - 1".
            return $" Cst {tipoCstIpi} - {cst}";
        }

        private static string ObterDescricaoPercentual(decimal percentual)
        {
            // Percentages at or below 0 are left out of the description.
            return percentual <= 0 ? string.Empty : $" - {percentual}%";
        }
    }
}
