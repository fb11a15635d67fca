/*
 * Converts one state's reform-taxation row between entity and DTO, covering the state plus eight
 * taxpayer categories, each holding its own percentage. Projection delegates each category to that
 * category's own ProjectedAsDto. Morfar rebuilds every category through MorfarCalculadoSistema,
 * keyed by that category's fiscal operation Id, and feeds the results to a fluent factory.
 * MorfarCollection is what the IBS/CBS and IS projections call, passing the company's
 * issuing-state code.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria
{
    public static class UFTributacaoReformaTributariaProjection
    {
        public static UFTributacaoReformaTributariaDto ProjectedAsDto(this UFTributacaoReformaTributaria ufTributacao)
        {
            // A null row yields UFTributacaoReformaTributariaDtoNull instead of null.
            if (!ufTributacao.IsNull())
                return new UFTributacaoReformaTributariaDto()
                {
                    UF = ufTributacao.Uf.ProjectedAsDto(),
                    NaoContribuinte = ufTributacao.NaoContribuinte.ProjectedAsDto(),
                    Contribuinte = ufTributacao.Contribuinte.ProjectedAsDto(),
                    ContribuinteSimplesNacional = ufTributacao.ContribuinteSimplesNacional.ProjectedAsDto(),
                    Industria = ufTributacao.Industria.ProjectedAsDto(),
                    Publico = ufTributacao.Publico.ProjectedAsDto(),
                    IndustriaSimplesNacional = ufTributacao.IndustriaSimplesNacional.ProjectedAsDto(),
                    ProdutorRuralPessoaFisica = ufTributacao.ProdutorRuralPessoaFisica.ProjectedAsDto(),
                    ProdutorRuralPessoaJuridica = ufTributacao.ProdutorRuralPessoaJuridica.ProjectedAsDto(),
                };
            return new UFTributacaoReformaTributariaDtoNull();
        }
        public static IEnumerable<UFTributacaoReformaTributariaDto> ProjectedAsCollectionDto(this IEnumerable<UFTributacaoReformaTributaria> ufTributacao)
        {
            var lista = ufTributacao.ToListEmptyWhenNull();
            // Empty input returns Enumerable.Empty of the null-object type, which is the element
            // type MorfarCollection's Is test checks for.
            if (lista.Any())
                return lista.Select(x => x.ProjectedAsDto());
            return Enumerable.Empty<UFTributacaoReformaTributariaDtoNull>();
        }


        /// <summary>
        /// The state is set from UF.CodigoIbge alone, so the UF DTO's other fields do not reach the
        /// entity.
        /// </summary>
        public static UFTributacaoReformaTributaria Morfar(this UFTributacaoReformaTributariaDto ufTributacaoDto, int codigoUfEmitente)
        {
            // Each category DTO must have a non-null OperacaoFiscal, since its Id is read before
            // conversion; the as cast turns a result of any other type into null, and that null is
            // then passed to the factory setter.
            if (!ufTributacaoDto.Is<UFTributacaoReformaTributariaDtoNull>())
                return FluentFactory<UFTributacaoReformaTributariaFactory>.Init()
                    .SetarUf(ufTributacaoDto.UF.CodigoIbge)
                    .SetarPercentualParaNaoContribuinte(ufTributacaoDto.NaoContribuinte.MorfarCalculadoSistema(ufTributacaoDto.NaoContribuinte.OperacaoFiscal.Id) as PercentualReformaTributaria)
                    .SetarPercentualParaContribuinte(ufTributacaoDto.Contribuinte.MorfarCalculadoSistema(ufTributacaoDto.Contribuinte.OperacaoFiscal.Id) as PercentualReformaTributaria)
                    .SetarPercentualParaContribuinteSimplesNacional(ufTributacaoDto.ContribuinteSimplesNacional.MorfarCalculadoSistema(ufTributacaoDto.ContribuinteSimplesNacional.OperacaoFiscal.Id) as PercentualReformaTributaria)
                    .SetarPercentualParaIndustria(ufTributacaoDto.Industria.MorfarCalculadoSistema(ufTributacaoDto.Industria.OperacaoFiscal.Id) as PercentualReformaTributaria)
                    .SetarPercentualParaIndustriaSimplesNacional(ufTributacaoDto.IndustriaSimplesNacional.MorfarCalculadoSistema(ufTributacaoDto.IndustriaSimplesNacional.OperacaoFiscal.Id) as PercentualReformaTributaria)
                    .SetarPercentualParaPublico(ufTributacaoDto.Publico.MorfarCalculadoSistema(ufTributacaoDto.Publico.OperacaoFiscal.Id) as PercentualReformaTributaria)
                    .SetarPercentualParaProdutorRuralPessoaFisica(ufTributacaoDto.ProdutorRuralPessoaFisica.MorfarCalculadoSistema(ufTributacaoDto.ProdutorRuralPessoaFisica.OperacaoFiscal.Id) as PercentualReformaTributaria)
                    .SetarPercentualParaProdutorRuralPessoaJuridica(ufTributacaoDto.ProdutorRuralPessoaJuridica.MorfarCalculadoSistema(ufTributacaoDto.ProdutorRuralPessoaJuridica.OperacaoFiscal.Id) as PercentualReformaTributaria)
                    .Criar();
            // Unlike projection, the reverse mapping returns null for the null-object DTO.
            return null;
        }

        public static IEnumerable<UFTributacaoReformaTributaria> MorfarCollection(this IEnumerable<UFTributacaoReformaTributariaDto> ufsTributacaoDto, int codigoUfEmitente)
        {
            // A sequence that passes the Is test against IEnumerable of the null-object DTO, such
            // as the empty one from ProjectedAsCollectionDto, yields null. Otherwise the rows are
            // converted lazily, so Morfar runs again on each enumeration.
            if (!ufsTributacaoDto.Is<IEnumerable<UFTributacaoReformaTributariaDtoNull>>())
                return ufsTributacaoDto.Select(x => x.Morfar(codigoUfEmitente));
            return null;
        }
    }
}
