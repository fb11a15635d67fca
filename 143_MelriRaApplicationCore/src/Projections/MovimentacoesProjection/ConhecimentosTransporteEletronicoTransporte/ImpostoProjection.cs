/*
 * Flattens a CT-e's ICMS tax into a single ImpostoDto, and rebuilds the ImpostoCte from the DTO
 * through ImpostoCteFactory. ProjectedAsDto copies the shared situation code first. Each
 * variant-specific block then fills the fields that variant carries, and fields no block writes
 * stay at the DTO's initial values. Morfar hands every DTO field to the factory, and an
 * ImpostoDtoNull marker maps back to null, mirroring the null check at the start of
 * ProjectedAsDto.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ImpostoProjection
    {
        public static ImpostoDto ProjectedAsDto(this ImpostoCte imposto)
        {
            if (imposto.IsNull())
            {
                return new ImpostoDtoNull();
            }

            var dto = new ImpostoDto();

            dto.CodigoSituacaoTributaria = imposto.CodigoSituacaoTributaria;

            imposto.ToDo<ImpostoTributado>(tributado =>
            {
                dto.PercentualIcms = tributado.PercentualIcms;
                dto.ValorBaseCalculoIcms = tributado.ValorBaseCalculoIcms;
                dto.ValorIcms = tributado.ValorIcms;
            });

            imposto.ToDo<ImpostoOutros>(outros =>
            {
                dto.PercentualReducaoBaseCalculoIcms = outros.PercentualReducaoBaseCalculoIcms;
                dto.ValorCredito = outros.ValorCredito;
            });
            
            imposto.ToDo<ImpostoOutraUf>(outraUf =>
            {
                dto.ValorBaseCalculoIcms = outraUf.ValorBaseCalculoIcms;
                dto.ValorIcms = outraUf.ValorIcms;
                dto.PercentualIcms = outraUf.PercentualIcms;
                dto.PercentualReducaoBaseCalculoIcms = outraUf.PercentualReducaoBaseCalculoIcms;
            });

            imposto.ToDo<ImpostoSubstituicaoTributaria>(substituicaoTributaria =>
            {
                dto.ValorCredito = substituicaoTributaria.ValorCredito;
                dto.ValorIcmsSTRetido = substituicaoTributaria.ValorIcmsSTRetido;
                dto.PercentualIcmsSTRetido = substituicaoTributaria.PercentualIcmsSTRetido;
                dto.ValorBaseCalculoIcmsSTRetido = substituicaoTributaria.ValorBaseCalculoIcmsSTRetido;
            });

            imposto.ToDo<ImpostoTributadoComReducaoBaseCalculo>(comReducaoBaseCalculo =>
            {
                dto.PercentualReducaoBaseCalculoIcms = comReducaoBaseCalculo.PercentualReducaoBaseCalculoIcms;
            });

            return dto;
        }

        public static ImpostoCte Morfar(this ImpostoDto dto)
        {
            // IsSimplesNacional and IsOutraUf are read here but never set by ProjectedAsDto. On a
            // DTO it produced, they pass whatever ImpostoDto initializes them to into the factory.
            if (!dto.Is<ImpostoDtoNull>())
            {
                return FluentFactory<ImpostoCteFactory>.Init()
                    .SetarCodigoSituacaoTributaria(dto.CodigoSituacaoTributaria)
                    .SetarValorBaseCalculoIcms(dto.ValorBaseCalculoIcms)
                    .SetarValorIcms(dto.ValorIcms)
                    .SetarPercentualIcms(dto.PercentualIcms)
                    .SetarPercentualReducaoBaseCalculoIcms(dto.PercentualReducaoBaseCalculoIcms)
                    .SetarValorCredito(dto.ValorCredito)
                    .SetarIsSimplesNacional(dto.IsSimplesNacional)
                    .SetarIsOutraUf(dto.IsOutraUf)
                    .SetarValorIcmsSTRetido(dto.ValorIcmsSTRetido)
                    .SetarPercentualIcmsSTRetido(dto.PercentualIcmsSTRetido)
                    .SetarValorBaseCalculoIcmsSTRetido(dto.ValorBaseCalculoIcmsSTRetido)
                    .Criar();
            }

            return null;
        }
    }
}
