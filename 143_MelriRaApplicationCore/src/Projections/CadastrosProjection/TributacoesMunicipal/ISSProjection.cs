/*
 * Builds an ISSDto from an IISS service-tax object. Fields shared by every IISS are copied in a
 * single object initializer. Values held only by the IISSNormal and IISSRetido variants are then
 * added through typed callbacks, so the fields of a variant the object does not implement keep
 * whatever the initializer gave them.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesMunicipal
{
    public static class ISSProjection
    {
        public static ISSDto ProjectedAsDto(this IISS iss)
        {
            // A null source returns the ISSDtoNull marker instead of null, which is the type the
            // Morfar methods in TributacaoMunicipalProjection test for to detect absence.
            if (iss.IsNull())
                return new ISSDtoNull(); 
            
            var issDto = new ISSDto()
            {
                CstIss = iss.CstIss.ProjectedAsDto(),

                OperacaoFiscal = new OperacaoFiscalDto { Id = iss.OperacaoFiscalReferencia.ToString() },

                AliquotaCsll = iss.AliquotaCsll,
                ValorCsll = iss.ValorCsll,
                AliquotaInss = iss.AliquotaInss,
                AliquotaCpp = iss.AliquotaCpp,
                ValorCpp = iss.ValorCpp,
                ValorInss = iss.ValorInss,
                IndicadorExigibilidade = iss.IndicadorExigibilidade,
                IndicadorIncentivoFiscal = iss.ObterIndicadorIncentivoFiscal(),
                TipoTributacaoIss = iss.TipoTributacaoIss,
                NaturezaTributacaoIss = iss.NaturezaTributacaoIss,
                AbaterValorCsllDoTotalLiquido = iss.AbaterValorCsllDoTotalLiquido,
                NumeroProcesso = iss.NumeroProcesso.ToStringEmptyWhenNull(),
                PercentualSimplesNacional = iss.PercentualSimplesNacional,
                TruncarValorImposto = iss.TruncarValorImposto,
                PercentualIrrf = iss.PercentualIrrf,
                ValorDispensaIrrf = iss.ValorDispensaIrrf,
                ValorIrrf = iss.ValorIrrf,
                AbaterValorIrrfDoTotalLiquido = iss.AbaterValorIrrfDoTotalLiquido,
                TipoImunidade = iss.TipoImunidade
            };

            // The percentage rates and the computed base and tax amounts come from the normal
            // variant. The two callbacks write disjoint fields, so running them in the other order
            // would give the same result.
            iss.ToDo<IISSNormal>(normal =>
            {
                issDto.Percentual = normal.Percentual;
                issDto.PercentualBaseCalculo = normal.PercentualBaseCalculo;
                issDto.Valor = normal.ValorIss;
                issDto.ValorBaseCalculo = normal.ValorBaseCalculo;
                issDto.ValorReducaoBaseCalculo = normal.ValorReducaoBaseCalculo;
            });

            iss.ToDo<IISSRetido>(retido =>
            {
                issDto.ValorIniciarRetencaoIss = retido.ValorIniciarRetencaoIss;
            });
            

            return issDto; 
        }
    }
}
