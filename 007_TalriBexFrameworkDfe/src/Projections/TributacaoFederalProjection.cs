/*
 * Builds deduplicated, sequentially numbered tax settings from DFe service records in three
 * separate projections: IPI, PIS/COFINS, and the federal pairing of the two. Each public method
 * first replaces its class's static list with an empty one. It then projects each input and
 * searches that list for an equal earlier entry. On a match, the input receives that entry's id
 * through SetarId and is skipped. Otherwise a local counter is incremented and written back with
 * SetarId, and a description is built before the entry is appended. The federal projection matches
 * on the ids held by the nested IPI and PIS/COFINS objects, so its merging reflects whatever ids
 * those objects carry when it runs.
 */
using System.Linq;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Validators;
using TalriBex.Framework.Models.Enums.TributacoesFederais;

using ModelServiceDfe = TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;

namespace TalriBex.FrameworkDfe.Projections
{
    public static class TributacaoFederalProjection
    {
        /// <summary>
        /// Shared by the public method and the duplicate lookup. It is replaced on each call, so it
        /// holds only entries created during the current call.
        /// </summary>
        private static IList<TributacaoFederalConversao> _tributacoesFederaisConversao = null;

        /// <summary>
        /// Ids start at 1 and grow only for new combinations. Inputs whose (IPI id, PIS/COFINS id)
        /// pairs are (1, 1), (1, 2), (1, 1) receive ids 1, 2, 1, and two entries are returned.
        /// </summary>
        public static IEnumerable<TributacaoFederalConversao> ProjectListModelAsConversao(this IEnumerable<ModelServiceDfe.TributacaoFederal> tributacoesFederais)
        {
            var tributacaoFederalId = 0;
            _tributacoesFederaisConversao = new List<TributacaoFederalConversao>();

            foreach (var item in tributacoesFederais)
            {
                var tributacaoFederalConversao = ProjectModelAsConversao(item);
                var tributacaoProjeto = VerificaTributacaoPisCofinsExistente(tributacaoFederalConversao);

                if (tributacaoProjeto.IsNotNull())
                {
                    // A duplicate takes the earlier entry's id on the input item and is not added,
                    // so the returned list holds one entry per distinct pair.
                    item.SetarId(tributacaoProjeto.Id);
                    continue;
                }

                tributacaoFederalId++;
                item.SetarId(tributacaoFederalId);
                // The description reuses the counter, so the second new pair is described as
                // "Tributação Federal N° 2".
                tributacaoFederalConversao.SetarTributacaoFederal(item.Id, item.Ativo, GerarDescricao(tributacaoFederalId));
                _tributacoesFederaisConversao.Add(tributacaoFederalConversao);
            }
           
            return _tributacoesFederaisConversao;
        }

        private static TributacaoFederalConversao ProjectModelAsConversao(ModelServiceDfe.TributacaoFederal tributacaoFederal)
        {
            //IPI + PISCOFINS
            var tributacaoFederalConversao = new TributacaoFederalConversao();
            // A record without IPI is matched with id 0, so all such records that share a
            // PIS/COFINS id merge into one entry.
            tributacaoFederalConversao.SetarTributacaoIpi(tributacaoFederal.TributacaoIpi?.Id ?? 0);
            tributacaoFederalConversao.SetarTributacaoPisCofins(tributacaoFederal.TributacaoPisCofins.Id);

            return tributacaoFederalConversao;
        }

        private static TributacaoFederalConversao VerificaTributacaoPisCofinsExistente(TributacaoFederalConversao tributacaoFederalConversao)
        {
            // Despite its name, this compares both the IPI and the PIS/COFINS ids. It returns null
            // when nothing matches, as always happens for the first item.
            return _tributacoesFederaisConversao.FirstOrDefault(f =>
                        f.TributacaoIpi.Id == tributacaoFederalConversao.TributacaoIpi.Id &&
                        f.TributacaoPisCofins.Id == tributacaoFederalConversao.TributacaoPisCofins.Id);
        }

        private static string GerarDescricao(int id)
        {
            return string.Format($"Tributação Federal N° {id}");
        }
    }

    public static class TributacaoIpiProjection
    {
        /// <summary>
        /// Plays the same role as the federal list: it is reset by the public method and searched
        /// by VerificaTributacaoIpiExistente.
        /// </summary>
        private static IList<TributacaoIpiConversao> _tributacoesIpiConversao = null;

        /// <summary>
        /// Records without IPI are filtered out. They get no id here and add nothing to the list.
        /// </summary>
        public static IEnumerable<TributacaoIpiConversao> ProjectListIpiModelAsConversao(this IEnumerable<ModelServiceDfe.TributacaoFederal> tributacoesFederais)
        {
            var tributacaoIpiId = 0;
            _tributacoesIpiConversao = new List<TributacaoIpiConversao>();

            foreach (var tributacaoFederal in tributacoesFederais.Where(t => t.TributacaoIpi.IsNotNull()))
            {
                var tributacaoIpi = tributacaoFederal.TributacaoIpi;
                var tributacaoIpiConversao = ProjectModelAsConversao(tributacaoIpi);
                var tributacaoIpiExistente = VerificaTributacaoIpiExistente(tributacaoIpiConversao);

                if (tributacaoIpiExistente.IsNotNull())
                {
                    // The duplicate's id is written into the service object, so later readers of
                    // TributacaoIpi.Id see the shared id.
                    tributacaoIpi.SetarId(tributacaoIpiExistente.Id);
                    continue;
                }

                tributacaoIpiId++;
                tributacaoIpi.SetarId(tributacaoIpiId);
                // A description is generated only for new entries, from the entry and exit
                // settings just projected.
                var descricao = GerarDescricao(tributacaoIpiConversao.IpiEntrada, tributacaoIpiConversao.IpiSaida);
                tributacaoIpiConversao.SetarTributacaoIpi(tributacaoIpi.Id, tributacaoIpi.Ativo, descricao);
                _tributacoesIpiConversao.Add(tributacaoIpiConversao);
            }

            return _tributacoesIpiConversao;
        }

        private static TributacaoIpiConversao ProjectModelAsConversao(ModelServiceDfe.TributacaoIpi tributacaoIpi)
        {
            var tributacaoIpiConversao = new TributacaoIpiConversao();

            //IPI ENTRADA
            tributacaoIpiConversao.SetarIpiEntrada
                    (
                        tributacaoIpi.IpiEntrada.CodigoCst,
                        tributacaoIpi.IpiEntrada.PercentualBaseCalculo,
                        tributacaoIpi.IpiEntrada.Percentual,
                        tributacaoIpi.IpiEntrada.ValorUnidade,
                        tributacaoIpi.IpiEntrada.CodigoEnquadramento
                    );

            //IPI SAIDA
            tributacaoIpiConversao.SetarIpiSaida
                    (
                        tributacaoIpi.IpiSaida.CodigoCst,
                        tributacaoIpi.IpiSaida.PercentualBaseCalculo,
                        tributacaoIpi.IpiSaida.Percentual,
                        tributacaoIpi.IpiSaida.ValorUnidade,
                        tributacaoIpi.IpiSaida.CodigoEnquadramento
                    );

            return tributacaoIpiConversao;
        }

        /// <summary>
        /// Equality uses only the CST and Percentual of entry and exit. Base percentage, unit value
        /// and enquadramento code are not compared, so a later IPI that differs only in those
        /// fields takes the earlier id, and its own values are not kept.
        /// </summary>
        private static TributacaoIpiConversao VerificaTributacaoIpiExistente(TributacaoIpiConversao tributacaoIpiConversao)
        {
            var ipiEntrada = tributacaoIpiConversao.IpiEntrada;
            var ipiSaida = tributacaoIpiConversao.IpiSaida;

            return _tributacoesIpiConversao.FirstOrDefault(f =>
                        f.IpiEntrada.CodigoCst == ipiEntrada.CodigoCst &&
                        f.IpiEntrada.Percentual == ipiEntrada.Percentual &&
                        f.IpiSaida.CodigoCst == ipiSaida.CodigoCst &&
                        f.IpiSaida.Percentual == ipiSaida.Percentual
                    );
        }

        /// <summary>
        /// Example: entry CST 50 at 10 and exit CST 0 at 0 give "Tributação Ipi - Cst Entrada - 50
        /// - 10% e Cst Saida - 0". The zero exit rate adds nothing.
        /// </summary>
        private static string GerarDescricao(Ipi ipiEntrada, Ipi ipiSaida)
        {
            return string.Format($"Tributação Ipi -{ObterDescricaoCst(ipiEntrada.CodigoCst, TipoCstIpi.Entrada)}") +
                   string.Format($"{ObterDescricaoPercentual(ipiEntrada.Percentual)} e") +
                   string.Format($"{ObterDescricaoCst(ipiSaida.CodigoCst, TipoCstIpi.Saida)}") +
                   string.Format($"{ObterDescricaoPercentual(ipiSaida.Percentual)}");
        }

        /// <summary>
        /// The enum is printed by name before the number, so Saida and 52 give " Cst Saida - 52".
        /// </summary>
        private static string ObterDescricaoCst(int cst, TipoCstIpi tipoCstIpi)
        {
            return string.Format(" Cst {0} - {1}", tipoCstIpi, cst);
        }

        /// <summary>
        /// Rates of zero or below are left out: 10 gives " - 10%" and 0 gives an empty string.
        /// </summary>
        private static string ObterDescricaoPercentual(decimal percentual)
        {
            return percentual > 0 ? string.Format(" - {0}%", percentual) : string.Empty;
        }
    }

    public static class TributacaoPisCofinsProjection
    {
        private static IList<TributacaoPisCofinsConversao> _tributacoesPisCofinsConversao = null;

        /// <summary>
        /// There is no filter here, so every record's TributacaoPisCofins is projected and receives
        /// an id.
        /// </summary>
        public static IEnumerable<TributacaoPisCofinsConversao> ProjectListPisCofinsModelAsConversao(this IEnumerable<ModelServiceDfe.TributacaoFederal> tributacoesFederais)
        {
            var tributacaoPisCofinsId = 0;
            _tributacoesPisCofinsConversao = new List<TributacaoPisCofinsConversao>();

            foreach (var tributacaoFederal in tributacoesFederais)
            {
                var tributacaoPisCofins = tributacaoFederal.TributacaoPisCofins;
                var tributacaoPisCofinsConversao = ProjectModelAsConversao(tributacaoPisCofins);
                var tributacaoPisCofinsExistente = VerificaTributacaoPisCofinsExistente(tributacaoPisCofinsConversao);

                if (tributacaoPisCofinsExistente.IsNotNull())
                {
                    // Sharing the earlier id here lets the federal projection treat equal
                    // PIS/COFINS settings as the same id.
                    tributacaoPisCofins.SetarId(tributacaoPisCofinsExistente.Id);
                    continue;
                }

                tributacaoPisCofinsId++;
                tributacaoPisCofins.SetarId(tributacaoPisCofinsId);
                // The description is built from the four parts after projection, so it shows the
                // values stored in the conversion object.
                tributacaoPisCofinsConversao.SetarTributacaoPisCofins(
                                            tributacaoPisCofins.Id,
                                            tributacaoPisCofins.Ativo,
                                            GerarDescricao(
                                                   tributacaoPisCofinsConversao.PisEntrada,
                                                   tributacaoPisCofinsConversao.PisSaida,
                                                   tributacaoPisCofinsConversao.CofinsEntrada,
                                                   tributacaoPisCofinsConversao.CofinsSaida
                                            ));

                _tributacoesPisCofinsConversao.Add(tributacaoPisCofinsConversao);
            }

            return _tributacoesPisCofinsConversao;
        }

        private static TributacaoPisCofinsConversao ProjectModelAsConversao(ModelServiceDfe.TributacaoPisCofins tributacaoPisCofins)
        {
            var tributacaoPisCofinsConversao = new TributacaoPisCofinsConversao();

            //PIS ENTRADA
            tributacaoPisCofinsConversao.SetarTributacaoPisEntrada
                    (
                        tributacaoPisCofins.PisEntrada.CodigoCst,
                        tributacaoPisCofins.PisEntrada.PercentualBaseCalculo,
                        tributacaoPisCofins.PisEntrada.Percentual,
                        0,
                        tributacaoPisCofins.PisEntrada.PercentualBaseCalculoSubstituicaoTributaria,
                        tributacaoPisCofins.PisEntrada.PercentualSubstituicaoTributaria
                    );

            //PIS SAIDA
            tributacaoPisCofinsConversao.SetarTributacaoPisSaida
                    (
                        tributacaoPisCofins.PisSaida.CodigoCst,
                        tributacaoPisCofins.PisSaida.PercentualBaseCalculo,
                        tributacaoPisCofins.PisSaida.Percentual,
                        0,
                        tributacaoPisCofins.PisSaida.PercentualBaseCalculoSubstituicaoTributaria,
                        tributacaoPisCofins.PisSaida.PercentualSubstituicaoTributaria,
                        0
                    );

            //COFINS ENTRADA
            tributacaoPisCofinsConversao.SetarTributacaoCofinsEntrada
                    (
                        tributacaoPisCofins.CofinsEntrada.CodigoCst,
                        tributacaoPisCofins.CofinsEntrada.PercentualBaseCalculo,
                        tributacaoPisCofins.CofinsEntrada.Percentual,
                        0,
                        tributacaoPisCofins.CofinsEntrada.PercentualBaseCalculoSubstituicaoTributaria,
                        tributacaoPisCofins.CofinsEntrada.PercentualSubstituicaoTributaria
                    );

            //COFINS SAIDA
            tributacaoPisCofinsConversao.SetarTributacaoCofinsSaida
                    (
                        tributacaoPisCofins.CofinsSaida.CodigoCst,
                        tributacaoPisCofins.CofinsSaida.PercentualBaseCalculo,
                        tributacaoPisCofins.CofinsSaida.Percentual,
                        0,
                        tributacaoPisCofins.CofinsSaida.PercentualBaseCalculoSubstituicaoTributaria,
                        tributacaoPisCofins.CofinsSaida.PercentualSubstituicaoTributaria,
                        0
                    );

            return tributacaoPisCofinsConversao;
        }

        /// <summary>
        /// For each of the four parts, the key is the CST, base percentage, rate and ST base
        /// percentage. PercentualSubstituicaoTributaria is not compared, so entries that differ
        /// only in that field are merged.
        /// </summary>
        private static TributacaoPisCofinsConversao VerificaTributacaoPisCofinsExistente(TributacaoPisCofinsConversao tributacaoPisCofinsConversao)
        {
            var pisEntrada = tributacaoPisCofinsConversao.PisEntrada;
            var pisSaida = tributacaoPisCofinsConversao.PisSaida;
            var cofinsEntrada = tributacaoPisCofinsConversao.CofinsEntrada;
            var cofinsSaida = tributacaoPisCofinsConversao.CofinsSaida;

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

        /// <summary>
        /// Example: PIS entry CST 50 at 2 and exit CST 1 at 0, with COFINS entry CST 50 at 8 and
        /// exit CST 1 at 0, give "Tributação Pis - Cst Entrada - 50 - 2% e Cst Saida - 1 Tributação
        /// Cofins - Cst Entrada - 50 - 8% e Cst Saida - 1".
        /// </summary>
        private static string GerarDescricao(PisCofins pisEntrada, PisCofins pisSaida, PisCofins cofinsEntrada, PisCofins cofinsSaida)
        {
            return string.Format($"Tributação Pis -{ObterDescricaoCst(pisEntrada.CodigoCst, TipoCstPisCofins.Entrada)}") +
                   string.Format($"{ObterDescricaoPercentual(pisEntrada.Percentual)} e") +
                   string.Format($"{ObterDescricaoCst(pisSaida.CodigoCst, TipoCstPisCofins.Saida)}") +
                   string.Format($"{ObterDescricaoPercentual(pisSaida.Percentual)}") +
                   string.Format($" Tributação Cofins -{ObterDescricaoCst(cofinsEntrada.CodigoCst, TipoCstPisCofins.Entrada)}") +
                   string.Format($"{ObterDescricaoPercentual(cofinsEntrada.Percentual)} e") +
                   string.Format($"{ObterDescricaoCst(cofinsSaida.CodigoCst, TipoCstPisCofins.Saida)}") +
                   string.Format($"{ObterDescricaoPercentual(cofinsSaida.Percentual)}");
        }

        /// <summary>
        /// Prints the enum name and then the number, in the same shape as the IPI version.
        /// </summary>
        private static string ObterDescricaoCst(int cst, TipoCstPisCofins tipoCstIpi)
        {
            return string.Format(" Cst {0} - {1}", tipoCstIpi, cst);
        }

        /// <summary>
        /// As in the IPI projection, a rate of zero or below adds no text to the description.
        /// </summary>
        private static string ObterDescricaoPercentual(decimal percentual)
        {
            return percentual > 0 ? string.Format(" - {0}%", percentual) : string.Empty;
        }
    }
}
