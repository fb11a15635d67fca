/*
 * Converts state tax registrations into TributacaoEstadualConversao objects gathered in one
 * TributacaoEstadualEmpresaConversao. For each registration, the regime stored in the shared
 * InformacaoPadrao picks one of two projections. The two differ only in whether a CST or a CSOSN
 * entry is tried first. Each projection groups percentages by UF IBGE code and validates them, and
 * the result then takes its ECF taxation from the percentage of the company's UF. InformacaoPadrao
 * must be filled before the call, and a failure in any item logs that item and ends the whole
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Validators;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;

namespace TalriBex.FrameworkG5.Projections
{
    public static class TributacaoEstadualProjection
    {
        /// <summary>
        /// The regime is read again for every item. Each conversion gets its ECF data before it is
        /// added, and the aggregate's TributacoesEstaduais is returned. An exception from any item
        /// propagates out of the loop, so no partial result comes back.
        /// </summary>
        public static IEnumerable<TributacaoEstadualConversao> ProjectModelAsConversao(this IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            var tributacaoEstadualEmpresaConversao = new TributacaoEstadualEmpresaConversao();

            foreach (var tributacaoEstadual in tributacoesEstaduais)
            {
                // A stored regime of 1 selects the Simples Nacional projection, and any other
                // value selects the normal-regime one.
                var tributacaoEstadualConversao = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? ProjetarTributacaoSimplesNacional(tributacaoEstadual) : ProjetarTributacaoRegimeNormal(tributacaoEstadual);
                // This reads the PercentuaisEstaduais of the finished conversion, so it has to run
                // after the projection.
                SetarTributacaoEcf(tributacaoEstadualConversao);                
                tributacaoEstadualEmpresaConversao.AdicionarTributacaoEstadual(tributacaoEstadualConversao);
            }

            return tributacaoEstadualEmpresaConversao.TributacoesEstaduais;
        }
        /// <summary>
        /// For each percentage, the CST entry is used when TributacaoCst passes
        /// Is&lt;TributacaoCst&gt;(), otherwise the CSOSN entry. CFOP, origin and observation come
        /// from whichever entry was chosen, and the reduction and exemption percentages are always
        /// sent as zero.
        /// </summary>
        private static TributacaoEstadualConversao ProjetarTributacaoRegimeNormal(TributacaoEstadual tributacaoEstadual)
        {
            try
            {
                var tributacaoEstadualConversao = new TributacaoEstadualConversao();

                tributacaoEstadualConversao.SetarTributacaoEstadual(tributacaoEstadual.Id, tributacaoEstadual.Descricao);

                // Percentages are grouped by UF. For example, UF codes 35, 35 and 41 give the
                // distinct codes 35 and 41: for 35, two SetarPercentual calls are followed by
                // CriarPercentual(35), then one call and CriarPercentual(41). The codes are
                // materialised before the inner Where, which filters the full list again for each
                // UF.
                foreach (var ufCodigoIbge in tributacaoEstadual.Percentuais.Select(p => p.Uf.CodigoIbge).Distinct().ToList())
                {
                    foreach (PercentualEstadual percentualEstadual in tributacaoEstadual.Percentuais.Where(p => p.Uf.CodigoIbge == ufCodigoIbge))
                    {
                        var isTributacaoCst = percentualEstadual.TributacaoCst.Is<TributacaoCst>();
                        var tributacaoSituacaoTributaria = isTributacaoCst ? percentualEstadual.TributacaoCst : percentualEstadual.TributacaoCsosn;
                        var codigoCstCsosn = isTributacaoCst ? percentualEstadual.TributacaoCst.To<TributacaoCst>().Cst.Codigo : percentualEstadual.TributacaoCsosn.To<TributacaoCsosn>().Csosn.Codigo;
                        var cfop = tributacaoSituacaoTributaria.Cfop.Codigo;
                        var origem = tributacaoSituacaoTributaria.OrigemMercadoria.Codigo;
                        // A missing observation passes null. CFOP and origin are read without a
                        // null check, so if either is absent the call throws and ends in the catch
                        // below.
                        var observacao = tributacaoSituacaoTributaria.Observacao?.Descricao;

                        tributacaoEstadualConversao.SetarPercentual(
                            codigoCstCsosn: codigoCstCsosn,
                            tipoCalculo: percentualEstadual.TipoCalculo.GetNameEnum(),
                            origem: origem,
                            modalidadeBaseCalculo: percentualEstadual.ModalidadeBaseCalculo.GetNameEnum(),
                            modalidadeBaseCalculoSt: percentualEstadual.ModalidadeBaseCalculoSt.GetNameEnum(),
                            percentualBaseCalculo: percentualEstadual.PercentualBaseCalculo,
                            percentualBaseCalculoIcms: percentualEstadual.PercentualIcms,
                            percentualBaseCalculoMva: percentualEstadual.PercentualMva,
                            percentualBaseCalculoMvaInterno: percentualEstadual.PercentualInterno,
                            percentualBaseCalculoIcmsSt: percentualEstadual.PercentualBaseCalculoSt,
                            percentualReducaoBaseCalculo: decimal.Zero,
                            percentualDiferimento: percentualEstadual.PercentualDiferimento,
                            percentualFundoCombatePobreza: percentualEstadual.PercentualFundoCombatePobreza,
                            percentualDesoneracao: decimal.Zero,
                            observacao: observacao,
                            cfop: cfop);
                    }

                    tributacaoEstadualConversao.CriarPercentual(ufCodigoIbge);
                }

                // This runs once, after every UF has been created.
                tributacaoEstadualConversao.ValidarPercentuais();

                return tributacaoEstadualConversao;
            }
            catch (Exception exception)
            {
                // The source registration is logged before rethrowing. The new message appends its
                // id, e.g. "msg - Id Tributação Estadual - 7", and the caught exception's
                // InnerException becomes the new inner exception.
                ErrorInfo.GerarLog(tributacaoEstadual);
                throw new Exception($"{exception.Message} - Id Tributação Estadual - {tributacaoEstadual.Id}", exception.InnerException);
            }
        }

        /// <summary>
        /// The steps match the normal-regime projection, except that the CSOSN entry is tried first
        /// via Is&lt;TributacaoCsosn&gt;() and CST is the fallback. So when both are present, the
        /// CSOSN code, CFOP, origin and observation win.
        /// </summary>
        private static TributacaoEstadualConversao ProjetarTributacaoSimplesNacional(TributacaoEstadual tributacaoEstadual)
        {
            try
            {
                var tributacaoEstadualConversao = new TributacaoEstadualConversao();

                tributacaoEstadualConversao.SetarTributacaoEstadual(tributacaoEstadual.Id, tributacaoEstadual.Descricao);

                foreach (var ufCodigoIbge in tributacaoEstadual.Percentuais.Select(p => p.Uf.CodigoIbge).Distinct().ToList())
                {
                    foreach (PercentualEstadual percentualEstadual in tributacaoEstadual.Percentuais.Where(p => p.Uf.CodigoIbge == ufCodigoIbge))
                    {
                        var isTributacaoCsosn = percentualEstadual.TributacaoCsosn.Is<TributacaoCsosn>();

                        var tributacaoSituacaoTributaria = isTributacaoCsosn ? percentualEstadual.TributacaoCsosn : percentualEstadual.TributacaoCst;
                        var codigoCstCsosn = isTributacaoCsosn ? percentualEstadual.TributacaoCsosn.To<TributacaoCsosn>().Csosn.Codigo : percentualEstadual.TributacaoCst.To<TributacaoCst>().Cst.Codigo;
                        var cfop = tributacaoSituacaoTributaria.Cfop.Codigo;
                        var origem = tributacaoSituacaoTributaria.OrigemMercadoria.Codigo;
                        var observacao = tributacaoSituacaoTributaria.Observacao?.Descricao;

                        tributacaoEstadualConversao.SetarPercentual(
                            codigoCstCsosn: codigoCstCsosn,
                            tipoCalculo: percentualEstadual.TipoCalculo.GetNameEnum(),
                            origem: origem,
                            modalidadeBaseCalculo: percentualEstadual.ModalidadeBaseCalculo.GetNameEnum(),
                            modalidadeBaseCalculoSt: percentualEstadual.ModalidadeBaseCalculoSt.GetNameEnum(),
                            percentualBaseCalculo: percentualEstadual.PercentualBaseCalculo,
                            percentualBaseCalculoIcms: percentualEstadual.PercentualIcms,
                            percentualBaseCalculoMva: percentualEstadual.PercentualMva,
                            percentualBaseCalculoMvaInterno: percentualEstadual.PercentualInterno,
                            percentualBaseCalculoIcmsSt: percentualEstadual.PercentualBaseCalculoSt,
                            percentualReducaoBaseCalculo: decimal.Zero,
                            percentualDiferimento: percentualEstadual.PercentualDiferimento,
                            percentualFundoCombatePobreza: percentualEstadual.PercentualFundoCombatePobreza,
                            percentualDesoneracao: decimal.Zero,
                            observacao: observacao,
                            cfop: cfop
                        );
                    }

                    tributacaoEstadualConversao.CriarPercentual(ufCodigoIbge);
                }

                tributacaoEstadualConversao.ValidarPercentuais();

                return tributacaoEstadualConversao;
            }
            catch (Exception exception)
            {
                ErrorInfo.GerarLog(tributacaoEstadual);
                throw new Exception($"{exception.Message} - Id Tributação Estadual - {tributacaoEstadual.Id}", exception.InnerException);
            }
        }

        /// <summary>
        /// This takes the NaoContribuinte of the first per-UF percentage whose code equals the
        /// selected company's UF. If no entry matches or that entry has no NaoContribuinte, the
        /// conversion is left without ECF data.
        /// </summary>
        private static void SetarTributacaoEcf(TributacaoEstadualConversao tributacaoEstadualConversao)
        {
            var naoContribuinte = tributacaoEstadualConversao.PercentuaisEstaduais.FirstOrDefault(p => p.UfCodigoIbge == InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada)?.NaoContribuinte;

            if (naoContribuinte == null)
                return;

            // The stored regime integer is cast straight to the enum. TributacaoEcfValidator
            // derives the ECF code from the regime and the non-contributor's situation code, and
            // the ECF rate from those plus its ICMS percentage.
            var tipoRegimeTributario = (TipoRegimeTributario)InformacaoPadrao.RegimeTributarioEmpresaSelecionada;
            var codigoSituacaoTributaria = naoContribuinte.SituacaoTributaria.CodigoSituacaoTributaria;

            tributacaoEstadualConversao.SetarTributacaoEcf(
                TributacaoEcfValidator.ValidarTributacaoEcf(tipoRegimeTributario, codigoSituacaoTributaria),
                TributacaoEcfValidator.ValidarAliquotaEcf(tipoRegimeTributario, naoContribuinte.PercentualIcms, codigoSituacaoTributaria));
        }
    }
}
