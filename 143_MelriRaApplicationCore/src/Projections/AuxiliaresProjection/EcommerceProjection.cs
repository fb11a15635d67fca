/*
 * Converts the e-commerce settings group between domain and DTO form. Each of its five settings
 * goes through its own ProjectedAsDto or Morfar, and GrupoConfiguracaoFactory then rebuilds the
 * group.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class EcommerceProjection
    {
        public static EcommerceDto ProjectedAsDto(this Ecommerce ecommerce)
        {
            return new EcommerceDto
            {
                Url = ecommerce.Url.ProjectedAsDto(),
                Token = ecommerce.Token.ProjectedAsDto(),
                SincronizarQuantidadesAutomaticamente = ecommerce.SincronizarQuantidadesAutomaticamente.ProjectedAsDto(),
                SincronizarPrecosAutomaticamente = ecommerce.SincronizarPrecosAutomaticamente.ProjectedAsDto(),
                IntervaloSincronizarQuantidadesAutomaticamente = ecommerce.IntervaloSincronizarQuantidadesAutomaticamente.ProjectedAsDto()
            };
        }

        public static Ecommerce Morfar(this EcommerceDto dto)
        {
            // Each setting's Morfar result is narrowed with as to the type the factory setter
            // takes: Texto for URL and token, Boleano for the two flags and Inteiro for the
            // interval. A mismatch passes null to the setter rather than throwing.
            return FluentFactory<GrupoConfiguracaoFactory>
                .Init()
                .SetarUrlEcommerce(dto.Url.Morfar() as Texto)
                .SetarTokenEcommerce(dto.Token.Morfar() as Texto)
                .SetarSincronizarQuantidadesAutomaticamente(dto.SincronizarQuantidadesAutomaticamente.Morfar() as Boleano)
                .SetarSincronizarPrecosAutomaticamente(dto.SincronizarPrecosAutomaticamente.Morfar() as Boleano)
                .SetarIntervaloSincronizarQuantidadesAutomaticamente(dto.IntervaloSincronizarQuantidadesAutomaticamente.Morfar() as Inteiro)
                .Criar<Ecommerce>() as Ecommerce;
        }
    }
}
