/*
 * Converts the industry configuration group between the domain type Industria and IndustriaDto.
 * Both directions cover the same five settings, and each setting is mapped through its own
 * ProjectedAsDto or Morfar extension. On the way back, the converted settings are assembled by the
 * fluent GrupoConfiguracaoFactory. A setting missing from either method is silently dropped on a
 * round trip.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class IndustriaProjection
    {
        public static IndustriaDto ProjectedAsDto(this Industria industria)
        {
            // Industria itself is not checked for null here, so a null argument fails on the first
            // member access.
            return new IndustriaDto
            {
                EstoqueFisicoPadraoEntrada = industria.EstoqueFisicoPadraoEntrada.ProjectedAsDto(),
                EstoqueFisicoPadraoSaida = industria.EstoqueFisicoPadraoSaida.ProjectedAsDto(),
                EstoqueFisicoPadraoProducao = industria.EstoqueFisicoPadraoProducao.ProjectedAsDto(),
                PermitirProducaoSemMateriaPrima = industria.PermitirProducaoSemMateriaPrima.ProjectedAsDto(),
                EstoqueFisicoPadraoComposicao = industria.EstoqueFisicoPadraoComposicao.ProjectedAsDto(),
            };
        }

        public static Industria Morfar(this IndustriaDto industriaDto)
        {
            // Unlike the server group's Morfar, the factory result is returned directly, with no
            // as cast, relying on Criar<Industria> to produce the declared return type.
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                .SetarEstoqueFisicoPadraoEntrada(industriaDto.EstoqueFisicoPadraoEntrada.Morfar())
                .SetarEstoqueFisicoPadraoSaida(industriaDto.EstoqueFisicoPadraoSaida.Morfar())
                .SetarEstoqueFisicoPadraoProducao(industriaDto.EstoqueFisicoPadraoProducao.Morfar())
                .SetarPermitirProducaoSemMateriaPrima(industriaDto.PermitirProducaoSemMateriaPrima.Morfar())
                .SetarEstoqueFisicoPadraoComposicao(industriaDto.EstoqueFisicoPadraoComposicao.Morfar())
                .Criar<Industria>();
        }
    }
}
