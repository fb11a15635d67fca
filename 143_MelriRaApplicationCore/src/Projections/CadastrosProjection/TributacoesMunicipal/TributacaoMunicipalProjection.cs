/*
 * Converts the municipal taxation aggregate to and from its DTO and holds two ways of rebuilding
 * an ISS from an ISSDto. Entity-to-DTO conversion uses ISSProjection for the ISS part.
 * DTO-to-entity conversion goes through Morfar, which always takes the MorfarCalculadoSistema path
 * for the ISS. MorfarCalculadoSistema passes only rates, flags and identifiers to ISSFactory,
 * while MorfarDigitado also passes the DTO's amounts to ISSDigitadoFactory. As in the federal
 * projection, TributacaoMunicipalDtoNull and ISSDtoNull mark absence and convert back to null.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesMunicipal
{
    public static class TributacaoMunicipalProjection
    {
        public static TributacaoMunicipalDto ProjectedAsDto(this MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.TributacaoMunicipal tributacaoMunicipal)
        {
            // Unlike the federal projection, Descricao is read straight from the aggregate with no
            // cast. The ISS is projected by ISSProjection, which returns ISSDtoNull when the
            // aggregate has no ISS.
            return tributacaoMunicipal.IsNull()
                ? (TributacaoMunicipalDto)
                    new TributacaoMunicipalDtoNull()
                : EntityProjection.ProjectedAsDto(new TributacaoMunicipalDto
                {
                    Descricao = tributacaoMunicipal.Descricao.ToStringEmptyWhenNull(),
                    Iss = tributacaoMunicipal.Iss.ProjectedAsDto()
                },
                (MelriRa.Domain.Core.Entity)tributacaoMunicipal);
        }

        public static IEnumerable<TributacaoMunicipalDto> ProjectedAsCollectionDto(this IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.TributacaoMunicipal> tributacoesMunicipal)
        {
            // Follows the same rule as the federal collection. An empty input gives an empty
            // List<TributacaoMunicipalDtoNull>; otherwise the result is a deferred Select that
            // projects again on every enumeration.
            var tributacoesMunicipalArrayList = tributacoesMunicipal.ToListEmptyWhenNull();

            return tributacoesMunicipalArrayList.Any()
                ? tributacoesMunicipalArrayList.Select(ProjectedAsDto)
                : new List<TributacaoMunicipalDtoNull>();
        }

        /// <summary>
        /// The municipality is not part of the DTO, so the caller supplies it and it is set as
        /// given. The ISS is rebuilt by MorfarCalculadoSistema, using the DTO's own
        /// OperacaoFiscal.Id as the reference. The result is cast with as to the concrete ISS, so
        /// any other IISS implementation returned by the factory reaches SetarISS as null.
        /// </summary>
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.TributacaoMunicipal Morfar(this TributacaoMunicipalDto tributacaoMunicipalDto, Municipio municipio)
        {
            return tributacaoMunicipalDto.Is<TributacaoMunicipalDtoNull>()
                ? null
                : FluentFactory<TributacaoMunicipalFactory>.Init()
                                  .SetarAtivo(tributacaoMunicipalDto.Ativo)
                                  .SetarId(tributacaoMunicipalDto.Id)
                                  .SetarVersao(tributacaoMunicipalDto.Versao)
                                  .SetarDescricao(tributacaoMunicipalDto.Descricao)
                                  .SetarISS(MorfarCalculadoSistema(tributacaoMunicipalDto.Iss, tributacaoMunicipalDto.Iss.OperacaoFiscal.Id) as MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.ISS)
                                  .SetarMunicipio(municipio)
                                  .Criar();
        }

        /// <summary>
        /// Valor, ValorBaseCalculo, ValorReducaoBaseCalculo and the CSLL, INSS, CPP and IRRF
        /// amounts held in the DTO are not passed here. ISSFactory receives only rates, flags, the
        /// process number and the CST code, not the whole CstIss DTO. The operation reference comes
        /// in as a parameter instead of being read from issDto, so the caller decides its source.
        /// </summary>
        public static IISS MorfarCalculadoSistema(this ISSDto issDto, string operacaoFiscalReferencia)
        {
            return issDto.Is<ISSDtoNull>()
                ? null
                : FluentFactory<ISSFactory>.Init()
                    .SetarCodigoCstISS(issDto.CstIss.Codigo)
                    .SetarPercentual(issDto.Percentual)
                    .SetarPercentualBaseCalculo(issDto.PercentualBaseCalculo)
                    .SetarValorIniciarRetencaoIss(issDto.ValorIniciarRetencaoIss)
                    .SetarOperacaoFiscalReferencia(operacaoFiscalReferencia)
                    .SetarAliquotaCsll(issDto.AliquotaCsll)
                    .SetarAliquotaInss(issDto.AliquotaInss)
                    .SetarAliquotaCpp(issDto.AliquotaCpp)
                    .SetarIndicadorExigibilidade(issDto.IndicadorExigibilidade)
                    .SetarIndicadorIncentivoFiscal(issDto.IndicadorIncentivoFiscal)
                    .SetarTipoTributacaoIss(issDto.TipoTributacaoIss)
                    .SetarNaturezaTributacaoIss(issDto.NaturezaTributacaoIss)
                    .SetarAbaterValorCsllDoTotalLiquido(issDto.AbaterValorCsllDoTotalLiquido)
                    .SetarNumeroProcesso(issDto.NumeroProcesso)
                    .SetarPercentualSimplesNacional(issDto.PercentualSimplesNacional)
                    .SetarTruncarValorImposto(issDto.TruncarValorImposto)
                    .SetarPercentualIrrf(issDto.PercentualIrrf)
                    .SetarValorDispensaIrrf(issDto.ValorDispensaIrrf)
                    .SetarAbaterValorIrrfDoTotalLiquido(issDto.AbaterValorIrrfDoTotalLiquido)
                    .SetarTipoImunidade(issDto.TipoImunidade)
                    .Criar();
        }

        /// <summary>
        /// Counterpart of MorfarCalculadoSistema that, besides the same rates and flags, also
        /// forwards Valor, ValorBaseCalculo, ValorReducaoBaseCalculo and the CSLL, INSS, CPP and
        /// IRRF amounts to ISSDigitadoFactory. A field added to ISSDto that both paths need must
        /// therefore be added to both builder chains.
        /// </summary>
        public static IISS MorfarDigitado(this ISSDto issDto, string operacaoFiscalReferencia)
        {
            return issDto.Is<ISSDtoNull>()
                ? null
                : FluentFactory<ISSDigitadoFactory>.Init()
                    .SetarCodigoCstISS(issDto.CstIss.Codigo)
                    .SetarPercentual(issDto.Percentual)
                    .SetarPercentualBaseCalculo(issDto.PercentualBaseCalculo)
                    .SetarValorIniciarRetencaoIss(issDto.ValorIniciarRetencaoIss)
                    .SetarValorBaseCalculo(issDto.ValorBaseCalculo)
                    .SetarValorIss(issDto.Valor)
                    .SetarOperacaoFiscalReferencia(operacaoFiscalReferencia)
                    .SetarAliquotaCsll(issDto.AliquotaCsll)
                    .SetarValorCsll(issDto.ValorCsll)
                    .SetarValorReducaoBaseCalculo(issDto.ValorReducaoBaseCalculo)
                    .SetarAliquotaInss(issDto.AliquotaInss)
                    .SetarAliquotaCpp(issDto.AliquotaCpp)
                    .SetarValorInss(issDto.ValorInss)
                    .SetarValorCpp(issDto.ValorCpp)
                    .SetarIndicadorExigibilidade(issDto.IndicadorExigibilidade)
                    .SetarIndicadorIncentivoFiscal(issDto.IndicadorIncentivoFiscal)
                    .SetarTipoTributacaoIss(issDto.TipoTributacaoIss)
                    .SetarNaturezaTributacaoIss(issDto.NaturezaTributacaoIss)
                    .SetarAbaterValorIrrfDoTotalLiquido(issDto.AbaterValorIrrfDoTotalLiquido)
                    .SetarAbaterValorCsllDoTotalLiquido(issDto.AbaterValorCsllDoTotalLiquido)
                    .SetarNumeroProcesso(issDto.NumeroProcesso)
                    .SetarPercentualSimplesNacional(issDto.PercentualSimplesNacional)
                    .SetarTruncarValorImposto(issDto.TruncarValorImposto)
                    .SetarPercentualIrrf(issDto.PercentualIrrf)
                    .SetarValorDispensaIrrf(issDto.ValorDispensaIrrf)
                    .SetarValorIrrf(issDto.ValorIrrf)
                    .SetarAbaterValorIrrfDoTotalLiquido(issDto.AbaterValorIrrfDoTotalLiquido)
                    .SetarTipoImunidade(issDto.TipoImunidade)
                    .Criar();
        }
    }
}
