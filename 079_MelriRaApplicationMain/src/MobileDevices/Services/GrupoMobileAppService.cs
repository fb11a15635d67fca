/*
 * Serves the mobile sync of subgroups. It builds a specification, reads one page of SubGrupo
 * entities through the read repository, projects them to mobile DTOs and wraps the outcome in
 * ApiData. A positive timestamp switches the query from a full list of active records to an
 * incremental one. Any failure comes back as the Exception text instead of being thrown.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class GrupoMobileAppService : IGrupoMobileAppService
    {
        private readonly IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;

        public GrupoMobileAppService(IRepositoryRead<SubGrupo> subGrupoRepositoryRead)
        {
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
        }

        public async Task<ApiData<System.Collections.Generic.IEnumerable<SubGrupoMobileDto>>> Obter(short pagina, int registros, TimeSpan lastTs = default(TimeSpan))
        {
            var result = new ApiData<System.Collections.Generic.IEnumerable<SubGrupoMobileDto>>();

            try
            {
                ISpecification<SubGrupo> specification = EntitySpecification<SubGrupo>.Ativo();
                // A default lastTs equals TimeSpan.Zero and takes the full-list path, and so does
                // a negative one. Only a positive value selects records with a higher version, and
                // that filter is built on All, so the Ativo filter is not applied.
                if (lastTs > TimeSpan.Zero)
                {
                    specification = SubGrupoSpecification.VersaoMaior(EntitySpecification<SubGrupo>.All(), lastTs);
                }
                var pageResult =
                    await
                        _subGrupoRepositoryRead.Find(specification, string.Empty, pagina, registros, SortType.Ascending,
                            default(Expression<Func<SubGrupo, object>>));

                result.Data = SubGrupoMobileProjection.ProjectedAsCollectionMobileDto(pageResult.Lista);
            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }

            return result;
        }
    }
}
