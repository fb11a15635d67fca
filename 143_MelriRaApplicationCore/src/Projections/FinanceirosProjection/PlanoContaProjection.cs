/*
 * Converts chart-of-accounts entries between the PlanoConta entity and PlanoContaDto, in both
 * directions. Entity to DTO uses PlanoContaDtoNull as a null object: a null entity gives a
 * PlanoContaDtoNull, and an empty source gives a list typed for it, instead of null. DTO to entity
 * rebuilds the entity with PlanoContaFactory's fluent setters, ending in Criar, and turns a
 * PlanoContaDtoNull back into null. The collection methods reuse the single-item methods through
 * lazy Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class PlanoContaProjection
    {
        public static PlanoContaDto ProjectedAsDto(this PlanoConta planoConta)
        {
            if (!HelperObject.IsNull(planoConta))
            {
                var planoContaDto = new PlanoContaDto
                {
                    Descricao = planoConta.Descricao.ToStringEmptyWhenNull(),
                    CodigoContabil = planoConta.CodigoContabil.ToStringEmptyWhenNull(),
                    CodigoUnicoAntecessor = planoConta.CodigoUnicoAntecessor.ToStringEmptyWhenNull(),
                    CodigoUnico = planoConta.CodigoUnico.ToStringEmptyWhenNull(),
                    Tipo = planoConta.Tipo,
                    VisivelDre = planoConta.VisivelDre,
                    IsUltimoNivel = planoConta.IsUltimoNivel,
                    CodigoHistoricoContabil = planoConta.CodigoHistoricoContabil.ToStringEmptyWhenNull(),
                    DescricaoHistoricoContabil = planoConta.DescricaoHistoricoContabil.ToStringEmptyWhenNull(),
                    AlertarNaoPermitidoParcelaManual = planoConta.AlertarNaoPermitidoParcelaManual
                };
                // The filled DTO and the entity are handed to a further ProjectedAsDto overload on
                // the DTO. Its result is cast back, and the cast throws InvalidCastException if
                // that call returns anything other than a PlanoContaDto.
                return (PlanoContaDto)planoContaDto.ProjectedAsDto(planoConta);
            }
            return new PlanoContaDtoNull();
        }

        public static IEnumerable<PlanoContaDto> ProjectedAsCollectionDto(this IEnumerable<PlanoConta> planosContas)
        {
            var planosContasMf = planosContas.ToListEmptyWhenNull();
            // For an empty source the result is a List<PlanoContaDtoNull>, accepted as
            // IEnumerable<PlanoContaDto> through interface covariance. MorfarCollection tests for
            // that element type. A null element inside a non-empty list becomes a
            // PlanoContaDtoNull through the null branch above.
            return planosContasMf.Any()
                ? planosContasMf.Select(ProjectedAsDto)
                : (IEnumerable<PlanoContaDto>)new List<PlanoContaDtoNull>();
        }

        public static PlanoConta Morfar(this PlanoContaDto planoContaDto)
        {
            // Id, Ativo and Versao are read from the DTO here, although the entity-to-DTO
            // initializer above does not set them.
            if (!HelperObject.Is<PlanoContaDtoNull>(planoContaDto))
            {
                var planoConta = PlanoContaFactory.Init()
                    .SetarId(planoContaDto.Id)
                    .SetarAtivo(planoContaDto.Ativo)
                    .SetarVersao(planoContaDto.Versao)
                    .SetarDescricao(planoContaDto.Descricao)
                    .SetarCodigoContabil(planoContaDto.CodigoContabil)
                    .SetarCodigoUnico(planoContaDto.CodigoUnico)
                    .SetarCodigoUnicoAntecessor(planoContaDto.CodigoUnicoAntecessor)
                    .SetarTipo(planoContaDto.Tipo)
                    .SetarVisivelDre(planoContaDto.VisivelDre)
                    .SetarCodigoHistoricoContabil(planoContaDto.CodigoHistoricoContabil)
                    .SetarDescricaoHistoricoContabil(planoContaDto.DescricaoHistoricoContabil)
                    .SetarAlertarNaoPermitidoParcelaManual(planoContaDto.AlertarNaoPermitidoParcelaManual)
                    .Criar();
                return planoConta;
            }
            return null;
        }

        public static IEnumerable<PlanoConta> MorfarCollection(this IEnumerable<PlanoContaDto> planosContaDto)
        {
            // Elements still go one by one through Morfar. So a PlanoContaDtoNull inside an
            // otherwise normal collection becomes a null element in the returned sequence, and the
            // mapping runs only when that sequence is enumerated.
            if (!HelperObject.Is<IEnumerable<PlanoContaDtoNull>>(planosContaDto))
            {
                return planosContaDto.Select(Morfar);
            }
            return null;
        }
    }
}
