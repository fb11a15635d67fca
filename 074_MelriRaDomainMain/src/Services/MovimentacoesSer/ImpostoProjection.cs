/*
 * Builds the PIS/COFINS, ICMS and ISSQN result objects for one item from its tax setup objects.
 * Each method returns an empty or default result when the setup is null. Otherwise it checks at
 * runtime, through HelperObject, which optional interfaces the setup implements, and passes the
 * matching percentages to CalculoService. The methods share no state and can be called in any
 * order.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public static class ImpostoProjection
    {
        public static PisCofinsDto ObterPisCofins(IPISCOFINS pis, decimal total, decimal percentualIcms, decimal quantidade)
        {
            decimal valorBaseCalculo = 0;
            decimal totalCalculado = total;
            decimal valor = 0;
            decimal valorUnidade = 0;

            if (HelperObject.IsNull(pis))
                return new PisCofinsDto();

            // When the setup opts in, the ICMS amount computed from the original total and
            // percentualIcms is removed from the amount that the PIS/COFINS base is built on.
            var calculoDeduzindoIcms = HelperObject.To<IAbaterValoresBaseCalculoPisCofins>(pis);
            if (calculoDeduzindoIcms != null)
                if (calculoDeduzindoIcms.AbaterIcmsBaseCalculoPisCofins)
                {
                    totalCalculado = totalCalculado - CalculoService.CalcularValorImposto(total, percentualIcms);
                }

            // These steps must keep this order: the rate step reads the base set here. Without
            // IValorBaseCalculo the base stays 0, so the computed value is also 0.
            HelperObject.ToDo<IValorBaseCalculo>(pis, (baseCalculo) =>
            {
                valorBaseCalculo = CalculoService.CalcularBaseCalculoImposto(totalCalculado, baseCalculo.PercentualBaseCalculo);
            });

            HelperObject.ToDo<IAliquota>(pis, (aliquotaPisCofins) =>
            {
                valor = CalculoService.CalcularValorImposto(valorBaseCalculo, aliquotaPisCofins.Percentual);
            });

            // Runs last so that a positive per-unit value overrides both the percentage base and
            // the value, zeroing them. The unit value is copied even when it is 0.
            HelperObject.ToDo<IPISCOFINSPorUnidade>(pis, (unidade) =>
            {
                valorBaseCalculo = (unidade.ValorUnidade > 0 ? 0 : valorBaseCalculo);
                valor = (unidade.ValorUnidade > 0 ? 0 : valor);
                valorUnidade = unidade.ValorUnidade;
            });

            var pisCofins = new PisCofinsDto();
            var aliquota = HelperObject.To<IAliquota>(pis);
            // The percentage is reported even when the per-unit rule has zeroed the value.
            pisCofins.Percentual = aliquota == null ? 0 : aliquota.Percentual;
            pisCofins.ValorBaseCalculo = valorBaseCalculo;
            pisCofins.CST = pis.CstPISCOFINS.Codigo;
            // The quantity is passed through unchanged, whichever rule applied.
            pisCofins.QuantidadeBaseCalculo = quantidade;
            pisCofins.ValorUnidade = valorUnidade;
            pisCofins.Valor = valor;

            return pisCofins;
        }

        public static IcmsDto ObterIcms(IPercentual icms)
        {
            var cst = 0;

            if (HelperObject.IsNull(icms))
                return new IcmsDto();

            // Starts from the configured CST; group 20 below may replace it.
            cst = icms.SituacaoTributaria.Codigo;

            decimal percentual = HelperObject.Is<IPercentualIcms>(icms) ? HelperObject.To<IPercentualIcms>(icms).PercentualIcms : decimal.Zero;

            // For group 20, the effective rate is the ICMS rate scaled by the base reduction. For
            // example, 18 * 50 / 100 = 9. This replaces any IPercentualIcms value and forces CST
            // 20.
            if (HelperObject.Is<IGrupoIcms20>(icms))
            {
                percentual = (HelperObject.To<IGrupoIcms20>(icms).PercentualIcms * HelperObject.To<IGrupoIcms20>(icms).PercentualBaseCalculo) / 100;
                cst = 20;
            }

            // The effective percentage goes through HelperDecimal.TruncarDuasCasasDecimais before
            // it is stored.
            return new IcmsDto
                {
                    Percentual = HelperDecimal.TruncarDuasCasasDecimais(percentual),
                    Origem = icms.OrigemMercadoria.Codigo,
                    SituacaoTributaria = cst
                };
        }

        public static IssqnDto ObterIssqn(IISS iss, string codigoAtividade, int codigoIbgeMunicipioEmitente, decimal total)
        {
            var valorBaseCalculo = Decimal.Zero;
            Decimal valor = 0;

            // A null setup marks the item as not a service, and every other field keeps its
            // default.
            if (HelperObject.IsNull(iss))
            {
                return new IssqnDto
                {
                    IsServico = false
                };
            }

            // Base and value are computed only for IISSNormal setups. Any other setup yields zero
            // amounts but is still flagged as a service below.
            HelperObject.ToDo<IISSNormal>(iss, (normal) =>
            {
                valorBaseCalculo = CalculoService.CalcularBaseCalculoImposto(total, normal.PercentualBaseCalculo);
                valor = CalculoService.CalcularValorImposto(valorBaseCalculo, normal.Percentual);
            });

            // The issuer's IBGE municipality code is reported as the place where the service
            // occurs.
            return new IssqnDto
            {
                Percentual = HelperObject.To<IISSNormal>(iss) == null ? Decimal.Zero : HelperObject.To<IISSNormal>(iss).Percentual,
                CodigoAtividade = codigoAtividade,
                CodigoMunicipioOcorrencia = codigoIbgeMunicipioEmitente,
                IndicadorIncentivo = iss.IndicadorIncentivoFiscal,
                NaturezaOperacao = 1,
                ValorBaseCalculo = valorBaseCalculo,
                Valor = valor,
                IsServico = true
            };
        }
    }
}
