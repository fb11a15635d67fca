/*
 * Converts state tax records from the DFe service model into conversion objects and gathers them
 * in a company-level container. For each record, ProjetarTributacao copies the header and passes
 * each ICMS setting, grouped by state code, to SetarPercentual. It calls CriarPercentual once per
 * state and then ValidarPercentuais. SetarTributacaoEcf then reads back the non-contributor entry
 * for the selected company's state to derive the ECF values. The selected state and tax regime are
 * read from InformacaoPadrao when each record is projected.
 */
using System.Linq;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Validators;

using ModelServiceDfe = TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;

namespace TalriBex.FrameworkDfe.Projections
{
    public static class TributacaoEstadualProjection
    {
        /// <summary>
        /// Records are handled one at a time in input order. Each is fully projected and given its
        /// ECF values before it is handed to the container, and the caller receives that
        /// container's TributacoesEstaduais.
        /// </summary>
        public static IEnumerable<TributacaoEstadualConversao> ProjectModelAsConversao(this IEnumerable<ModelServiceDfe.TributacaoEstadual> tributacoesEstaduais)
        {
            var tributacaoEstadualEmpresaConversao = new TributacaoEstadualEmpresaConversao();

            foreach (var item in tributacoesEstaduais)
            {
                var tributacaoEstadual = ProjetarTributacao(item);
                // Must come after ProjetarTributacao, because it reads PercentuaisEstaduais from
                // the object that was just built and validated.
                SetarTributacaoEcf(tributacaoEstadual);

                tributacaoEstadualEmpresaConversao.AdicionarTributacaoEstadual(tributacaoEstadual);
            }

            return tributacaoEstadualEmpresaConversao.TributacoesEstaduais;
        }

        private static TributacaoEstadualConversao ProjetarTributacao(ModelServiceDfe.TributacaoEstadual tributacaoEstadual)
        {
            var tributacaoEstadualConversao = new TributacaoEstadualConversao();
            // The header id and description are copied unchanged from the service record before
            // any percentage is set.
            tributacaoEstadualConversao.SetarTributacaoEstadual(tributacaoEstadual.Id, tributacaoEstadual.Descricao);

            // Distinct keeps first-appearance order, so state codes 1, 2, 1 give the groups 1 then
            // 2. ToList fixes that list before the inner loop queries Percentuais again.
            foreach (var ufCodigoIbge in tributacaoEstadual.Percentuais.Select(p => p.UfCodigoIbge).Distinct().ToList())
            {
                // Every entry for the current state reaches SetarPercentual before CriarPercentual
                // runs for that state. In the 1, 2, 1 example, both entries with code 1 are sent
                // before CriarPercentual(1).
                foreach (var percentual in tributacaoEstadual.Percentuais.Where(p => p.UfCodigoIbge == ufCodigoIbge))
                {
                    // Either side may be absent. The null-conditional gives null when the side or
                    // its Icms is missing, and that side is then skipped.
                    var tributacaoNaoContribuinte = percentual.NaoContribuinte?.Icms;
                    var tributacaoContribuinte = percentual.Contribuinte?.Icms;

                    if (tributacaoNaoContribuinte != null)
                    {
                        // This point is reached only when NaoContribuinte is not null, which is
                        // why percentual.NaoContribuinte.Cfop below needs no null check. The
                        // classification is passed as the enum's name text, and the empty string
                        // fills the slot before the CFOP.
                        tributacaoEstadualConversao.SetarPercentual
                            (
                                tributacaoNaoContribuinte.CodigoSituacaoTributaria,
                                TipoClassificacao.NaoContribuinte.GetNameEnum(),
                                tributacaoNaoContribuinte.CodigoOrigemMercadoria,
                                tributacaoNaoContribuinte.ModalidadeBaseCalculo.GetNameEnum(),
                                tributacaoNaoContribuinte.ModalidadeBaseCalculoSt.GetNameEnum(),
                                tributacaoNaoContribuinte.PercentualBaseCalculo,
                                tributacaoNaoContribuinte.PercentualIcms,
                                tributacaoNaoContribuinte.PercentualMva,
                                tributacaoNaoContribuinte.PercentualInterno,
                                tributacaoNaoContribuinte.PercentualBaseCalculoSt,
                                tributacaoNaoContribuinte.PercentualSimplesNacional,
                                tributacaoNaoContribuinte.PercentualDiferimento,
                                tributacaoNaoContribuinte.PercentualFundoCombatePobreza,
                                tributacaoNaoContribuinte.PercentualFundoCombatePobrezaSt,
                                string.Empty,
                                percentual.NaoContribuinte.Cfop
                            );
                    }

                    if (tributacaoContribuinte != null)
                    {
                        // Same argument order as the non-contributor call. Only the classification
                        // name and the source of the values and CFOP differ.
                        tributacaoEstadualConversao.SetarPercentual
                            (
                                tributacaoContribuinte.CodigoSituacaoTributaria,
                                TipoClassificacao.Contribuinte.GetNameEnum(),
                                tributacaoContribuinte.CodigoOrigemMercadoria,
                                tributacaoContribuinte.ModalidadeBaseCalculo.GetNameEnum(),
                                tributacaoContribuinte.ModalidadeBaseCalculoSt.GetNameEnum(),
                                tributacaoContribuinte.PercentualBaseCalculo,
                                tributacaoContribuinte.PercentualIcms,
                                tributacaoContribuinte.PercentualMva,
                                tributacaoContribuinte.PercentualInterno,
                                tributacaoContribuinte.PercentualBaseCalculoSt,
                                tributacaoContribuinte.PercentualSimplesNacional,
                                tributacaoContribuinte.PercentualDiferimento,
                                tributacaoContribuinte.PercentualFundoCombatePobreza,
                                tributacaoContribuinte.PercentualFundoCombatePobrezaSt,
                                string.Empty,
                                percentual.Contribuinte.Cfop
                            );
                    }
                }

                // Runs once per distinct state, even when none of that state's entries had either
                // side set.
                tributacaoEstadualConversao.CriarPercentual(ufCodigoIbge);
            }

            // Validation runs once, after every state has been created.
            tributacaoEstadualConversao.ValidarPercentuais();

            return tributacaoEstadualConversao;
        }

        /// <summary>
        /// Returns without setting ECF values when the record has no entry for the selected
        /// company's state, or when that entry has no non-contributor side.
        /// </summary>
        private static void SetarTributacaoEcf(TributacaoEstadualConversao tributacaoEstadualConversao)
        {
            var percentualEstado = tributacaoEstadualConversao.PercentuaisEstaduais.FirstOrDefault(p => p.UfCodigoIbge == InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada)?.NaoContribuinte;

            if (percentualEstado == null)
            {
                return;
            }

            // The stored regime number is cast to TipoRegimeTributario without a range check. A
            // number with no matching member is passed on as it is.
            var tipoRegimeTributario = (TipoRegimeTributario)InformacaoPadrao.RegimeTributarioEmpresaSelecionada;
            var codigoSituacaoTributaria = percentualEstado.SituacaoTributaria.CodigoSituacaoTributaria;

            // Both the ECF classification and the ECF rate come from the non-contributor CST under
            // the company's regime, and the rate also uses that entry's ICMS percentage.
            var tributacaoEcf = TributacaoEcfValidator.ValidarTributacaoEcf(tipoRegimeTributario, codigoSituacaoTributaria);
            var aliquotaEcf = TributacaoEcfValidator.ValidarAliquotaEcf(tipoRegimeTributario, percentualEstado.PercentualIcms, codigoSituacaoTributaria);

            tributacaoEstadualConversao.SetarTributacaoEcf(tributacaoEcf, aliquotaEcf);
        }
    }
}
