/*
 * Turns the PisCofins part of each TributacaoFederal into a TributacaoPisCofinsConversao and
 * merges identical ones into a single entry. The public method resets the static
 * _tributacoesPisCofinsConversao list and projects each item with ProjectModelAsConversao. It then
 * asks VerificaTributacaoPisCofinsExistente whether an equal entry was already added. A duplicate
 * only gets the existing Id written onto its source object; a new combination gets the next Id, a
 * generated description and a place in the list. The source TributacaoPisCofins objects are
 * changed this way so they can later be matched to the returned entries by Id.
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
    public static class TributacaoPisCofinsProjection
    {
        /// <summary>
        /// Distinct conversions found so far in the current call; the lookup reads this list, so it
        /// must be reset before the loop starts.
        /// </summary>
        private static IList<TributacaoPisCofinsConversao> _tributacoesPisCofinsConversao;

        public static IEnumerable<TributacaoPisCofinsConversao> ProjectListPisCofinsModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            int id = 0;
            // The method returns this same list instance, and the next call replaces it.
            _tributacoesPisCofinsConversao = new List<TributacaoPisCofinsConversao>();

            foreach (var tributacaoFederal in tributacoesFederais)
            {
                var tributacaoPisCofins = tributacaoFederal.TributacaoPisCofins;
                
                var tributacaoPisCofinsConversao = ProjectModelAsConversao(tributacaoPisCofins);
                var tributacoesPisCofinsConversao = VerificaTributacaoPisCofinsExistente(tributacaoPisCofinsConversao);

                if (tributacoesPisCofinsConversao.IsNotNull())
                {
                    // Example: inputs A, B and a copy of A get ids 1, 2 and 1. The list holds two
                    // entries and the counter stops at 2, so the ids stay consecutive.
                    tributacaoPisCofins.SetarId(tributacoesPisCofinsConversao.Id);
                    continue;
                }

                id++;
                // The source Id is set first because the next statement reads
                // tributacaoPisCofins.Id for the conversion.
                tributacaoPisCofins.SetarId(id);

                tributacaoPisCofinsConversao.SetarTributacaoPisCofins(tributacaoPisCofins.Id, tributacaoPisCofins.Ativo, GerarDescricao(
                    tributacaoPisCofinsConversao.PisEntrada,
                    tributacaoPisCofinsConversao.PisSaida,
                    tributacaoPisCofinsConversao.CofinsEntrada,
                    tributacaoPisCofinsConversao.CofinsSaida));

                _tributacoesPisCofinsConversao.Add(tributacaoPisCofinsConversao);
            }

            return _tributacoesPisCofinsConversao;
        }

        private static TributacaoPisCofinsConversao ProjectModelAsConversao(TributacaoPisCofins tributacaoPisCofins)
        {
            // Each of the four blocks copies Cst, base percentage and rate, and fills the
            // remaining arguments with zeros.
            var pisCofins = new TributacaoPisCofinsConversao();

            pisCofins.SetarTributacaoPisEntrada(
                tributacaoPisCofins.PisEntrada.Cst,
                tributacaoPisCofins.PisEntrada.PercentualBaseCalculo,
                tributacaoPisCofins.PisEntrada.Percentual,
                0,
                0,
                0);

            pisCofins.SetarTributacaoPisSaida(
                tributacaoPisCofins.PisSaida.Cst,
                tributacaoPisCofins.PisSaida.PercentualBaseCalculo,
                tributacaoPisCofins.PisSaida.Percentual,
                0,
                0,
                0,
                0);

            pisCofins.SetarTributacaoCofinsEntrada(
                tributacaoPisCofins.CofinsEntrada.Cst,
                tributacaoPisCofins.CofinsEntrada.PercentualBaseCalculo,
                tributacaoPisCofins.CofinsEntrada.Percentual,
                0,
                0,
                0);

            pisCofins.SetarTributacaoCofinsSaida(
                tributacaoPisCofins.CofinsSaida.Cst,
                tributacaoPisCofins.CofinsSaida.PercentualBaseCalculo,
                tributacaoPisCofins.CofinsSaida.Percentual,
                0,
                0,
                0,
                0);

            return pisCofins;
        }

        private static TributacaoPisCofinsConversao VerificaTributacaoPisCofinsExistente(TributacaoPisCofinsConversao tributacaoPisCofinsConversao)
        {

            var pisEntrada       = tributacaoPisCofinsConversao.PisEntrada;
            var pisSaida         = tributacaoPisCofinsConversao.PisSaida;
            var cofinsEntrada    = tributacaoPisCofinsConversao.CofinsEntrada;
            var cofinsSaida      = tributacaoPisCofinsConversao.CofinsSaida;

            // Two entries match when all four blocks agree on CST code, base percentage, rate and
            // substitution base percentage. Ativo is not compared, so a match keeps the first
            // entry's Id and activity.
            return _tributacoesPisCofinsConversao.FirstOrDefault(f =>
                f.PisEntrada.CodigoCst               == pisEntrada.CodigoCst                  &&
                f.PisEntrada.PercentualBaseCalculo   == pisEntrada.PercentualBaseCalculo      &&
                f.PisEntrada.Percentual              == pisEntrada.Percentual                 &&
                f.PisEntrada.PercentualBaseCalculoSubstituicaoTributaria == pisEntrada.PercentualBaseCalculoSubstituicaoTributaria &&



                f.PisSaida.CodigoCst                 == pisSaida.CodigoCst                    &&
                f.PisSaida.PercentualBaseCalculo     == pisSaida.PercentualBaseCalculo        &&
                f.PisSaida.Percentual                == pisSaida.Percentual                   &&
                f.PisSaida.PercentualBaseCalculoSubstituicaoTributaria == pisSaida.PercentualBaseCalculoSubstituicaoTributaria &&



                f.CofinsEntrada.CodigoCst            == cofinsEntrada.CodigoCst               &&
                f.CofinsEntrada.PercentualBaseCalculo == cofinsEntrada.PercentualBaseCalculo &&
                f.CofinsEntrada.Percentual            == cofinsEntrada.Percentual              &&
                f.CofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria == cofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria &&



                f.CofinsSaida.CodigoCst              == cofinsSaida.CodigoCst                 &&
                f.CofinsSaida.PercentualBaseCalculo  == cofinsSaida.PercentualBaseCalculo     &&
                f.CofinsSaida.Percentual             == cofinsSaida.Percentual                &&
                f.CofinsSaida.PercentualBaseCalculoSubstituicaoTributaria == cofinsSaida.PercentualBaseCalculoSubstituicaoTributaria
            );
        }

        private static string GerarDescricao(PisCofins pisEntrada, PisCofins pisSaida, PisCofins cofinsEntrada, PisCofins cofinsSaida)
        {
            // For example, PIS entrada CST 50 and saída CST 1, both with rate 0, give "Tributação
            // Pis - Cst Entrada - 50 e Cst Saida - 1", and the same pattern follows for Cofins.
            return
                   $"Tributação Pis -{ObterDescricaoCst(pisEntrada.CodigoCst, TipoCstPisCofins.Entrada)}" +
                   $"{ObterDescricaoPercentual(pisEntrada.Percentual)} e" +
                   $"{ObterDescricaoCst(pisSaida.CodigoCst, TipoCstPisCofins.Saida)}" +
                   $"{ObterDescricaoPercentual(pisSaida.Percentual)}"            +
                   $" Tributação Cofins -{ObterDescricaoCst(cofinsEntrada.CodigoCst, TipoCstPisCofins.Entrada)}" +
                   $"{ObterDescricaoPercentual(cofinsEntrada.Percentual)} e" +
                   $"{ObterDescricaoCst(cofinsSaida.CodigoCst, TipoCstPisCofins.Saida)}" +
                   $"{ObterDescricaoPercentual(cofinsSaida.Percentual)}";
        }

        private static string ObterDescricaoCst(int cst, TipoCstPisCofins tipoCstIpi)
        {
            // The enum value is formatted by its member name, such as Entrada or Saida.
            return $" Cst {tipoCstIpi} - {cst}";
        }

        private static string ObterDescricaoPercentual(decimal percentual)
        {
            // Zero and negative rates add nothing, so the description leaves them out; positive
            // rates print in the current culture's decimal format.
            return percentual <= decimal.Zero ? string.Empty : $" - {percentual}%";
        }
    }
}
