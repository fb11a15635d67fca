/*
 * Turns each federal tax record's PIS/COFINS settings into a conversion object and keeps only
 * distinct combinations, numbering them from 1. The same PIS/COFINS settings repeated across
 * records collapse into one entry, whose id is also written back onto every matching source model.
 * The static list is rebuilt at the start of each call to ProjectListPisCofinsModelAsConversao,
 * and the lookup for an existing match reads it, so that lookup only works inside that call. New
 * entries also receive a generated text describing their CSTs and rates.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class TributacaoPisCofinsProjection
    {
        /// <summary>
        /// Holds the distinct conversions found so far; it is replaced by a new list on each call,
        /// so a list returned earlier keeps its own entries.
        /// </summary>
        private static IList<TributacaoPisCofinsConversao> _tributacoesPisCofinsConversao;

        /// <summary>
        /// Example: three records with settings A, B, A give the source models ids 1, 2, 1, and the
        /// returned list holds two entries. Ids are assigned in input order and have no gaps,
        /// because the counter grows only when a new combination is added.
        /// </summary>
        public static IEnumerable<TributacaoPisCofinsConversao> ProjectListPisCofinsModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            var contador = 0;

            _tributacoesPisCofinsConversao = new List<TributacaoPisCofinsConversao>();

            foreach (var t in tributacoesFederais)
            {
                var tributacaoPisCofins = t.TributacaoPisCofins;

                var tributacaoPisCofinsConversao = ProjectModelAsConversao(tributacaoPisCofins);

                // The lookup compares against entries already added in this call, so a combination
                // is matched only after its first occurrence has been stored.
                var tributacaoPisCofinsExistente = VerificaTributacaoPisCofinsExistente(tributacaoPisCofinsConversao);

                if (tributacaoPisCofinsExistente.IsNotNull())
                    tributacaoPisCofins.SetarId(tributacaoPisCofinsExistente.Id);
                else
                {
                    contador++;

                    // The id is set on the source model before it is read back below, so the
                    // conversion carries the same number as the model.
                    tributacaoPisCofins.SetarId(contador);

                    tributacaoPisCofinsConversao.SetarTributacaoPisCofins(
                                            tributacaoPisCofins.Id,
                                            tributacaoPisCofins.Ativo,
                                            GerarDescricao(tributacaoPisCofinsConversao.PisEntrada,
                                              tributacaoPisCofinsConversao.PisSaida,
                                              tributacaoPisCofinsConversao.CofinsEntrada,
                                              tributacaoPisCofinsConversao.CofinsSaida));

                    _tributacoesPisCofinsConversao.Add(tributacaoPisCofinsConversao);
                }
            }

            return _tributacoesPisCofinsConversao;
        }

        /// <summary>
        /// Copies the CST, base percentage and rate of each of the four parts; every other numeric
        /// argument is passed as zero, so records that differ only in values not copied here still
        /// count as equal.
        /// </summary>
        private static TributacaoPisCofinsConversao ProjectModelAsConversao(TributacaoPisCofins tributacaoPisCofins)
        {
            var tributacaoPisCofinsConversao = new TributacaoPisCofinsConversao();

            tributacaoPisCofinsConversao.SetarTributacaoPisEntrada(tributacaoPisCofins.PisEntrada.Cst, tributacaoPisCofins.PisEntrada.PercentualBaseCalculo,
                                tributacaoPisCofins.PisEntrada.Percentual, 0, 0, 0);

            tributacaoPisCofinsConversao.SetarTributacaoPisSaida(tributacaoPisCofins.PisSaida.Cst, tributacaoPisCofins.PisSaida.PercentualBaseCalculo,
                                tributacaoPisCofins.PisSaida.Percentual, 0, 0, 0, 0);

            tributacaoPisCofinsConversao.SetarTributacaoCofinsEntrada(tributacaoPisCofins.CofinsEntrada.Cst, tributacaoPisCofins.CofinsEntrada.PercentualBaseCalculo,
                                tributacaoPisCofins.CofinsEntrada.Percentual, 0, 0, 0);

            tributacaoPisCofinsConversao.SetarTributacaoCofinsSaida(tributacaoPisCofins.CofinsSaida.Cst, tributacaoPisCofins.CofinsSaida.PercentualBaseCalculo,
                                tributacaoPisCofins.CofinsSaida.Percentual, 0, 0, 0, 0);

            return tributacaoPisCofinsConversao;
        }

        /// <summary>
        /// Two conversions match only when CST code, base percentage, rate and substitution base
        /// percentage agree for all four parts; the first match in insertion order is returned, or
        /// null when none matches.
        /// </summary>
        private static TributacaoPisCofinsConversao VerificaTributacaoPisCofinsExistente(TributacaoPisCofinsConversao tributacaoPisCofinsConversao)
        {
            var PisEntrada = tributacaoPisCofinsConversao.PisEntrada;
            var PisSaida = tributacaoPisCofinsConversao.PisSaida;
            var CofinsEntrada = tributacaoPisCofinsConversao.CofinsEntrada;
            var CofinsSaida = tributacaoPisCofinsConversao.CofinsSaida;

            return _tributacoesPisCofinsConversao.FirstOrDefault(f =>
                                  f.PisEntrada.CodigoCst == PisEntrada.CodigoCst &&
                                  f.PisEntrada.PercentualBaseCalculo == PisEntrada.PercentualBaseCalculo &&
                                  f.PisEntrada.Percentual == PisEntrada.Percentual &&
                                  f.PisEntrada.PercentualBaseCalculoSubstituicaoTributaria == PisEntrada.PercentualBaseCalculoSubstituicaoTributaria &&
                                  f.PisSaida.CodigoCst == PisSaida.CodigoCst &&
                                  f.PisSaida.PercentualBaseCalculo == PisSaida.PercentualBaseCalculo &&
                                  f.PisSaida.Percentual == PisSaida.Percentual &&
                                  f.PisSaida.PercentualBaseCalculoSubstituicaoTributaria == PisSaida.PercentualBaseCalculoSubstituicaoTributaria &&
                                  f.CofinsEntrada.CodigoCst == CofinsEntrada.CodigoCst &&
                                  f.CofinsEntrada.PercentualBaseCalculo == CofinsEntrada.PercentualBaseCalculo &&
                                  f.CofinsEntrada.Percentual == CofinsEntrada.Percentual &&
                                  f.CofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria == CofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria &&
                                  f.CofinsSaida.CodigoCst == CofinsSaida.CodigoCst &&
                                  f.CofinsSaida.PercentualBaseCalculo == CofinsSaida.PercentualBaseCalculo &&
                                  f.CofinsSaida.Percentual == CofinsSaida.Percentual &&
                                  f.CofinsSaida.PercentualBaseCalculoSubstituicaoTributaria == CofinsSaida.PercentualBaseCalculoSubstituicaoTributaria);
        }

        /// <summary>
        /// Example with PIS entry CST 50 at 1.65 and PIS exit CST 1 at 0: "Tributação Pis - Cst
        /// Entrada - 50 - 1.65% e Cst Saida - 1", followed by the same pattern for COFINS. The
        /// decimal separator follows the current culture.
        /// </summary>
        private static string GerarDescricao(PisCofins pisEntrada, PisCofins pisSaida, PisCofins cofinsEntrada, PisCofins cofinsSaida)
        {
            return string.Format("Tributação Pis -{0}", ObterDescricaoCst(pisEntrada.CodigoCst, TipoCstPisCofins.Entrada))
                        + string.Format("{0} e", ObterDescricaoPercentual(pisEntrada.Percentual))
                        + string.Format("{0}", ObterDescricaoCst(pisSaida.CodigoCst, TipoCstPisCofins.Saida))
                        + string.Format("{0}", ObterDescricaoPercentual(pisSaida.Percentual))
                        + string.Format(" Tributação Cofins -{0}", ObterDescricaoCst(cofinsEntrada.CodigoCst, TipoCstPisCofins.Entrada))
                        + string.Format("{0} e", ObterDescricaoPercentual(cofinsEntrada.Percentual))
                        + string.Format("{0}", ObterDescricaoCst(cofinsSaida.CodigoCst, TipoCstPisCofins.Saida))
                        + string.Format("{0}", ObterDescricaoPercentual(cofinsSaida.Percentual));
        }

        /// <summary>
        /// The type is printed by its enum name before the numeric code, giving for example " Cst
        /// Entrada - 50".
        /// </summary>
        private static string ObterDescricaoCst(int cst, TipoCstPisCofins tipoCstIpi)
        {
            return string.Format(" Cst {0} - {1}", tipoCstIpi, cst);
        }

        private static string ObterDescricaoPercentual(decimal percentual)
        {
            // A zero or negative rate adds no text, so the description then shows only the CST for
            // that side.
            if (percentual <= 0)
                return string.Empty;

            return string.Format(" - {0}%", percentual);
        }
    }
}
