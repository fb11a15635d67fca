/*
 * Maps the Dominio configuration group to DominioDto and back. The group holds four settings:
 * ChaveContador, ChaveIntegracao, TempoExpiracao and Token. Each setting is converted by its own
 * ProjectedAsDto or Morfar, and the group is rebuilt through GrupoConfiguracaoDominioFactory.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ConfiguracaoDominioProjection
    {
        public static DominioDto ProjectedAsDto(this Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio.Dominio dominio)
        {
            // A null group yields a plain DominioDto with none of the four settings assigned here.
            // This differs from the combo and configuration projections, which return a
            // null-object subtype.
            if (dominio.IsNull())
            {
                return new DominioDto();
            }

            return new DominioDto
            {
                ChaveContador = dominio.ChaveContador.ProjectedAsDto(),
                ChaveIntegracao = dominio.ChaveIntegracao.ProjectedAsDto(),
                TempoExpiracao = dominio.TempoExpiracao.ProjectedAsDto(),
                Token = dominio.Token.ProjectedAsDto()
            };
        }

        public static Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio.Dominio Morfar(this DominioDto dto)
        {
            return FluentFactory<GrupoConfiguracaoDominioFactory>.Init()
                .SetarChaveContador(dto.ChaveContador.Morfar())
                .SetarChaveIntegracao(dto.ChaveIntegracao.Morfar())
                .SetarTempoExpiracao(dto.TempoExpiracao.Morfar())
                .SetarToken(dto.Token.Morfar())
                .Criar();
        }
    }
}
