using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ImpostoReformaTributariaProjection
    {
        public static ImpostoReformaTributariaDto ProjectedAsDto(this ImpostoReformaTributariaCte imposto)
        {
            if (HelperObject.IsNull(imposto))
            {
                // A null tax gives a plain ImpostoReformaTributariaDto, not the
                // ImpostoReformaTributariaDtoNull subtype, so Morfar would not treat this result
                // as the null case.
                return new ImpostoReformaTributariaDto();
            }

            var impostoReformaTributaria = new ImpostoReformaTributariaDto()
            {
                CodigoSituacaoTributariaIbsCbs = imposto.CodigoSituacaoTributariaIbsCbs,
                ClassificacaoTributariaIbsCbs = imposto.ClassificacaoTributaria.ProjectedAsDto(),
                ValorBaseCalculo = imposto.ValorBaseCalculo,
                VendaOrgaoGovernamental = imposto.VendaOrgaoGovernamental,
                IndicadorDeDoacao = imposto.IndicadorDeDoacao
            };

            // The taxed group supplies state and municipal IBS and the CBS rates and amounts. Note
            // that tributado.AliquotaIbs lands in AliquotaIbsUf.
            imposto.ToDo<IImpostoTributadoReformaTributaria>(tributado =>
            {
                impostoReformaTributaria.AliquotaIbsUf = tributado.AliquotaIbs;
                impostoReformaTributaria.AliquotaIbsMunicipio = tributado.AliquotaIbsMunicipio;
                impostoReformaTributaria.AliquotaCbs = tributado.AliquotaCbs;
                impostoReformaTributaria.ValorIbsUf = tributado.ValorIbsUf;
                impostoReformaTributaria.ValorIbsMunicipio = tributado.ValorIbsMunicipio;
                impostoReformaTributaria.ValorCbs = tributado.ValorCbs;
            });

            // The tax-return amounts for state IBS, municipal IBS and CBS are copied only inside
            // this callback.
            imposto.ToDo<IImpostoDevolucaoTributo>(devolvido =>
            {
                impostoReformaTributaria.ValorDevolucaoTributoIbs = devolvido.ValorDevolucaoTributoIbs;
                impostoReformaTributaria.ValorDevolucaoTributoIbsMunicipio = devolvido.ValorDevolucaoTributoIbsMunicipio;
                impostoReformaTributaria.ValorDevolucaoTributoCbs = devolvido.ValorDevolucaoTributoCbs;
            });

            // Rate-reduction percentages are copied separately for state IBS, municipal IBS and
            // CBS.
            imposto.ToDo<IImpostoReducaoBaseCalculoIbsCbs>(reducao =>
            {
                impostoReformaTributaria.PercentualReducaoAliquotaIbs = reducao.PercentualReducaoAliquotaIbs;
                impostoReformaTributaria.PercentualReducaoAliquotaIbsMunicipio = reducao.PercentualReducaoAliquotaIbsMunicipio;
                impostoReformaTributaria.PercentualReducaoAliquotaCbs = reducao.PercentualReducaoAliquotaCbs;
            });

            imposto.ToDo<IImpostoPercentualCreditoPresumido>(presumido =>
            {
                // A missing presumed-credit code becomes CodigoCreditoPresumidoIbsCbsDtoNull,
                // never null, so readers of the DTO always get an object here.
                impostoReformaTributaria.CodigoCreditoPresumidoIbsCbs = !presumido.CodigoCreditoPresumidoIbsCbs.IsNull()
                    ? presumido.CodigoCreditoPresumidoIbsCbs?.ProjectedAsDto()
                    : new CodigoCreditoPresumidoIbsCbsDtoNull();
                impostoReformaTributaria.PercentualCreditoPresumidoIbs = presumido.PercentualCreditoPresumidoIbs;
                impostoReformaTributaria.PercentualCreditoPresumidoCbs = presumido.PercentualCreditoPresumidoCbs;
                impostoReformaTributaria.ValorCreditoPresumidoIbs = presumido.ValorCreditoPresumidoIbs;
                impostoReformaTributaria.ValorCreditoPresumidoCbs = presumido.ValorCreditoPresumidoCbs;
                impostoReformaTributaria.ValorCreditoPresumidoIbsCondicaoSuspensiva = presumido.ValorCreditoPresumidoIbsCondicaoSuspensiva;
                impostoReformaTributaria.ValorCreditoPresumidoCbsCondicaoSuspensiva = presumido.ValorCreditoPresumidoCbsCondicaoSuspensiva;
                impostoReformaTributaria.ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva = presumido.ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva;
            });

            imposto.ToDo<IImpostoPercentualRegular>(regular =>
            {
                // If the projected regular percentage is null, the PercentualRegularDtoNull
                // subtype is stored instead, keeping the property non-null.
                impostoReformaTributaria.PercentualRegularIbsCbs = regular.PercentualRegular.ProjectedAsDto() ?? new Application.Main.Dto.Cadastros.ReformasTributarias.PercentualRegularDtoNull();
                impostoReformaTributaria.ValorIbsRegular = regular.ValorIbsRegular;
                impostoReformaTributaria.ValorIbsRegularMunicipio = regular.ValorIbsRegularMunicipio;
                impostoReformaTributaria.ValorCbsRegular = regular.ValorCbsRegular;
            });

            return impostoReformaTributaria;
        }

        public static ImpostoReformaTributariaCte Morfar(this ImpostoReformaTributariaDto dto)
        {
            // Only the ImpostoReformaTributariaDtoNull subtype is treated as absent and returns
            // null; any other DTO, even one with default values, is built through the factory.
            if (!dto.Is<ImpostoReformaTributariaDtoNull>())
            {
                // Setters run in sequence on one factory instance and Criar produces the entity
                // last. Nested DTOs for classification, presumed-credit code and regular
                // percentage are converted by their own Morfar extensions before being set.
                return FluentFactory<ImpostoReformaTributariaCteFactory>.Init()
                           .SetarCodigoSituacaoTributaria(dto.CodigoSituacaoTributariaIbsCbs)
                           .SetarClassificacaoTributaria(dto.ClassificacaoTributariaIbsCbs.Morfar())
                           .SetarValorBaseCalculo(dto.ValorBaseCalculo)
                           .SetarVendaGovernamental(dto.VendaOrgaoGovernamental)
                           .SetarAliquotaIbs(dto.AliquotaIbsUf)
                           .SetarAliquotaIbsMunicipio(dto.AliquotaIbsMunicipio)
                           .SetarAliquotaCbs(dto.AliquotaCbs)
                           .SetarPercentualReducaoAliquotaIbs(dto.PercentualReducaoAliquotaIbs)
                           .SetarPercentualReducaoAliquotaIbsMunicipio(dto.PercentualReducaoAliquotaIbsMunicipio)
                           .SetarPercentualReducaoAliquotaCbs(dto.PercentualReducaoAliquotaCbs)
                           .SetarCodigoCreditoPresumidoIbsCbs(dto.CodigoCreditoPresumidoIbsCbs.Morfar())
                           .SetarPercentualCreditoPresumidoIbs(dto.PercentualCreditoPresumidoIbs)
                           .SetarPercentualCreditoPresumidoCbs(dto.PercentualCreditoPresumidoCbs)
                           .SetarValorCreditoPresumidoIbsCondicaoSuspensiva(dto.ValorCreditoPresumidoIbsCondicaoSuspensiva)
                           .SetarValorCreditoPresumidoCbsCondicaoSuspensiva(dto.ValorCreditoPresumidoCbsCondicaoSuspensiva)
                           .SetarValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva(dto.ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva)
                           .SetarPercentualRegular(dto.PercentualRegularIbsCbs.Morfar())
                           .SetarIndicadorDeDoacao(dto.IndicadorDeDoacao)
                           .Criar();
            }

            return null;
        }

    }
}
