/*
 * Builds SPED Fiscal block C data for a movement's items. One helper adds an ISSQN C172 child to a
 * C170 record. Two helpers return the same five-value tuple for a service or a product item: tax
 * code, CFOP code, whether the item composes the note total, ICMS rate, and origin code.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        private static void PreencherRegistroC172(IRegistroC170 registroC170, IItemDocumentoFiscalServico servico)
        {
            // The lambda gets the item's ISS typed as IISSNormal and copies its base, rate and
            // value.
            HelperObject.ToDo<IISSNormal>(servico.ISS, iss =>
            {
                // RegistroC172 must be created first, because the three assignments below write
                // into it.
                registroC170.CriarRegistroC172();
                registroC170.RegistroC172.VL_BC_ISSQN = iss.ValorBaseCalculo;
                registroC170.RegistroC172.ALIQ_ISSQN = iss.Percentual;
                registroC170.RegistroC172.VL_ISSQN = iss.ValorIss;
            });
        }

        private static Tuple<int, int, bool, decimal, int> ObterArgumentosServico(Movimentacao movimentacao, IItemDocumentoFiscalServico item)
        {
            var regimeTributario = movimentacao.Empresa.RegimeTributario;
            // Any of the three Simples Nacional regime types counts as Simples Nacional.
            bool simplesNacional = HelperObject.Is<SimplesNacional>(regimeTributario)
                || HelperObject.Is<SimplesNacionalMei>(regimeTributario)
                || HelperObject.Is<SimplesNacionalMe>(regimeTributario);

            // Service items get 400 under Simples Nacional, otherwise 41, and always a zero ICMS
            // rate and origin.
            return new Tuple<int, int, bool, decimal, int>(simplesNacional ? 400 : 41, item.OperacaoFiscal.Cfop.Codigo, item.OperacaoFiscal.CompoeTotalNota, 0.0M, 0);
        }

        private static Tuple<int, int, bool, decimal, int> ObterArgumentosProduto(ParametrosArquivoSpedFiscal parametros, bool emissaoPropria, SituacaoDoDocumentoFiscal codSit, IItemDocumentoFiscalProduto item)
        {
            // A percentual that is not IPercentualTributado yields a 0 rate in every branch below.
            var percentual = item.Percentual as IPercentualTributado;
            decimal percentualIcms;

            // With a non-empty exclusion list, ZerarValoresIcmsEntradas zeroes the rate even on
            // own-issued documents. The list itself is checked only for third-party ones.
            if (parametros.CstCsosnNaoEscriturarIcms.Any())
            {
                if (emissaoPropria)
                {
                    percentualIcms = codSit == SituacaoDoDocumentoFiscal.Denegada || parametros.ZerarValoresIcmsEntradas
                        ? 0.0M
                        : percentual != null ? percentual.PercentualIcms : 0.0M;
                }
                else
                {
                    percentualIcms = codSit == SituacaoDoDocumentoFiscal.Denegada || parametros.ZerarValoresIcmsEntradas || HelperBool.In(TributacaoArquivoFiscal.CodigoCstIcms(item.Percentual), parametros.CstCsosnNaoEscriturarIcms.ToArray())
                        ? 0.0M
                        : percentual != null ? percentual.PercentualIcms : 0.0M;
                }
            }
            else
            {
                // Without the list, the zeroing flag affects only third-party documents; Denegada
                // always gives 0.
                percentualIcms = codSit == SituacaoDoDocumentoFiscal.Denegada || (!emissaoPropria && parametros.ZerarValoresIcmsEntradas)
                    ? 0.0M
                    : percentual != null ? percentual.PercentualIcms : 0.0M;
            }

            return new Tuple<int, int, bool, decimal, int>(TributacaoArquivoFiscal.CodigoCstIcms(item.Percentual), item.OperacaoFiscal.Cfop.Codigo, item.OperacaoFiscal.CompoeTotalNota, percentualIcms, TributacaoArquivoFiscal.CodigoOrigem(item.Percentual));
        }
    }
}
