/*
 * Turns a sequence of federal tax records into a list of PIS/COFINS conversion entries with
 * duplicates removed, and renumbers the source records to match. The public extension method
 * clears the shared static list and projects each record's PIS/COFINS part. It then searches the
 * list for an entry with the same rates. If one is found, the source record takes that entry's Id.
 * Otherwise the record gets the next sequential Id and a generated description, and the new entry
 * is added to the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TributacaoFederal = TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal.TributacaoFederal;

namespace TalriBex.FrameworkAdmG4.Projections
{
    public static class TributacaoPisCofinsProjection
    {
        /// <summary>
        /// Shared by all calls and replaced at the start of each list projection; the lookup method
        /// reads it, so the list projection must run first.
        /// </summary>
        private static IList<TributacaoPisCofinsConversao> _tributacoesPisCofinsConversao;

        /// <summary>
        /// Ids count only distinct entries, in order of first appearance. For records A, B, A, the
        /// first A gets 1 and B gets 2. The second A matches the first and reuses Id 1, so the list
        /// returns two entries. The input records are changed in place through SetarId.
        /// </summary>
        public static IEnumerable<TributacaoPisCofinsConversao> ProjectListPisCofinsModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            var i = 0;
            _tributacoesPisCofinsConversao = new List<TributacaoPisCofinsConversao>();

            foreach (var tribFederal in tributacoesFederais)
            {
                var trib = tribFederal.TributacaoPisCofins;
                var tributacao = ProjectModelAsConversao(trib);

                // Only entries added earlier in this same call can match.
                var tributacaoExistente = VerificaTributacaoPisCofinsExistente(tributacao);

                if (tributacaoExistente.IsNotNull())
                    trib.SetarId(tributacaoExistente.Id);
                else
                {
                    i++;
                    trib.SetarId(i);
                    // The Id and Ativo flag come from the source record, so the entry keeps the Id
                    // that later duplicates copy.
                    tributacao.SetarTributacaoPisCofins(trib.Id, trib.Ativo, GerarDescricao(tributacao.PisEntrada, tributacao.PisSaida, tributacao.CofinsEntrada, tributacao.CofinsSaida));
                    _tributacoesPisCofinsConversao.Add(tributacao);
                }
            }

            return _tributacoesPisCofinsConversao;
        }

        /// <summary>
        /// Copies CST, base percentage, rate, ST base percentage and ST rate from each of the four
        /// parts into a new conversion object. A fixed 0 goes in the fourth argument of every
        /// setter and in the last argument of the two output setters.
        /// </summary>
        private static TributacaoPisCofinsConversao ProjectModelAsConversao(TributacaoPisCofins tributacaoPisCofins)
        {
            try
            {
                var tributacaoConversao = new TributacaoPisCofinsConversao();

                tributacaoConversao.SetarTributacaoPisEntrada(tributacaoPisCofins.PisEntrada.Cst, tributacaoPisCofins.PisEntrada.PercentualBaseCalculo,
                                                                      tributacaoPisCofins.PisEntrada.Percentual, 0, tributacaoPisCofins.PisEntrada.PercentualBaseCalculoSt,
                                                                      tributacaoPisCofins.PisEntrada.PercentualSt);

                tributacaoConversao.SetarTributacaoPisSaida(tributacaoPisCofins.PisSaida.Cst, tributacaoPisCofins.PisSaida.PercentualBaseCalculo,
                                                                    tributacaoPisCofins.PisSaida.Percentual, 0, tributacaoPisCofins.PisSaida.PercentualBaseCalculoSt,
                                                                    tributacaoPisCofins.PisSaida.PercentualSt, 0);

                tributacaoConversao.SetarTributacaoCofinsEntrada(tributacaoPisCofins.CofinsEntrada.Cst, tributacaoPisCofins.CofinsEntrada.PercentualBaseCalculo,
                                                                         tributacaoPisCofins.CofinsEntrada.Percentual, 0, tributacaoPisCofins.CofinsEntrada.PercentualBaseCalculoSt,
                                                                         tributacaoPisCofins.CofinsEntrada.PercentualSt);

                tributacaoConversao.SetarTributacaoCofinsSaida(tributacaoPisCofins.CofinsSaida.Cst, tributacaoPisCofins.CofinsSaida.PercentualBaseCalculo,
                                                                       tributacaoPisCofins.CofinsSaida.Percentual, 0, tributacaoPisCofins.CofinsSaida.PercentualBaseCalculoSt,
                                                                       tributacaoPisCofins.CofinsSaida.PercentualSt, 0);

                return tributacaoConversao;
            }
            catch (Exception ex)
            {
                // Any failure, such as one of the four parts being null, is logged with the whole
                // source record. The exception is then rethrown with the record's Id added to the
                // message.
                ErrorInfo.GerarLog(tributacaoPisCofins);
                throw new Exception($"{ex.Message} - Id Tributação Pis Cofins - {tributacaoPisCofins.Id}", ex.InnerException);
            }
        }

        /// <summary>
        /// Returns the first listed entry whose four parts all match the given one, or null if
        /// there is none.
        /// </summary>
        private static TributacaoPisCofinsConversao VerificaTributacaoPisCofinsExistente(TributacaoPisCofinsConversao tributacaoPisCofinsConversao)
        {
            var pisEntrada = tributacaoPisCofinsConversao.PisEntrada;
            var pisSaida = tributacaoPisCofinsConversao.PisSaida;
            var cofinsEntrada = tributacaoPisCofinsConversao.CofinsEntrada;
            var cofinsSaida = tributacaoPisCofinsConversao.CofinsSaida;

            // A match needs equal CST code, base percentage, rate and ST base percentage in all
            // four parts. Fields not compared here do not keep two records apart.
            return _tributacoesPisCofinsConversao.FirstOrDefault(f =>
                                                                f.PisEntrada.CodigoCst == pisEntrada.CodigoCst
                                                             && f.PisEntrada.PercentualBaseCalculo == pisEntrada.PercentualBaseCalculo
                                                            && f.PisEntrada.Percentual == pisEntrada.Percentual
                                                            && f.PisEntrada.PercentualBaseCalculoSubstituicaoTributaria == pisEntrada.PercentualBaseCalculoSubstituicaoTributaria
                                                            && f.PisSaida.CodigoCst == pisSaida.CodigoCst
                                                            && f.PisSaida.PercentualBaseCalculo == pisSaida.PercentualBaseCalculo
                                                            && f.PisSaida.Percentual == pisSaida.Percentual
                                                            && f.PisSaida.PercentualBaseCalculoSubstituicaoTributaria == pisSaida.PercentualBaseCalculoSubstituicaoTributaria
                                                            && f.CofinsEntrada.CodigoCst == cofinsEntrada.CodigoCst
                                                            && f.CofinsEntrada.PercentualBaseCalculo == cofinsEntrada.PercentualBaseCalculo
                                                            && f.CofinsEntrada.Percentual == cofinsEntrada.Percentual
                                                            && f.CofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria ==
                                                            cofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria
                                                            && f.CofinsSaida.CodigoCst == cofinsSaida.CodigoCst
                                                            && f.CofinsSaida.PercentualBaseCalculo == cofinsSaida.PercentualBaseCalculo
                                                            && f.CofinsSaida.Percentual == cofinsSaida.Percentual
                                                            && f.CofinsSaida.PercentualBaseCalculoSubstituicaoTributaria ==
                                                            cofinsSaida.PercentualBaseCalculoSubstituicaoTributaria);
        }

        /// <summary>
        /// Builds a description for each tax: the entry CST and rate, then "e", then the output CST
        /// and rate.
        /// </summary>
        private static string GerarDescricao(PisCofins pisEntrada, PisCofins pisSaida, PisCofins cofinsEntrada, PisCofins cofinsSaida)
        {
            // For PIS CSTs 70/70 with zero rates and COFINS CSTs 50/1 at rate 3, this gives
            // "Tributação Pis - Cst Entrada - 70 e Cst Saida - 70 Tributação Cofins - Cst Entrada
            // - 50 - 3% e Cst Saida - 1 - 3%".
            return $"Tributação Pis -{ObterDescricaoCst(pisEntrada.CodigoCst, TipoCstPisCofins.Entrada)}" +
                   $"{ObterDescricaoPercentual(pisEntrada.Percentual)} e" +
                   $"{ObterDescricaoCst(pisSaida.CodigoCst, TipoCstPisCofins.Saida)}" +
                   $"{ObterDescricaoPercentual(pisSaida.Percentual)} Tributação Cofins -{ObterDescricaoCst(cofinsEntrada.CodigoCst, TipoCstPisCofins.Entrada)}" +
                   $"{ObterDescricaoPercentual(cofinsEntrada.Percentual)} e" +
                   $"{ObterDescricaoCst(cofinsSaida.CodigoCst, TipoCstPisCofins.Saida)}" +
                   $"{ObterDescricaoPercentual(cofinsSaida.Percentual)}";
        }

        private static string ObterDescricaoCst(int cst, TipoCstPisCofins tipoCstIpi)
        {
            // The enum value is shown by its member name, for example "Entrada" or "Saida".
            return $" Cst {tipoCstIpi} - {cst}";
        }
        private static string ObterDescricaoPercentual(decimal percentual)
        {
            // Zero or negative rates add nothing. Positive rates are formatted with the current
            // culture, so 1.65 may come out as "1,65".
            return percentual > decimal.Zero ? $" - {percentual}%" : string.Empty;
        }
    }
}
