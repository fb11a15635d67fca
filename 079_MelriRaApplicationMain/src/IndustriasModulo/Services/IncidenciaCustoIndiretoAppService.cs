/*
 * Supplies CRUD for IncidenciaCustoIndireto by deriving from CrudAppService and overriding its
 * conversion members. Each conversion forwards to IncidenciaCustoIndiretoProjection, so any change
 * to how fields map belongs in that projection and not in this class.
 */
namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    using Contracts.IndustriasModulo;
    using CadastrosModulo.Services;
    using System.Collections.Generic;
    using Domain.Main.Aggregates.IndustriasAgg.IncidenciasCustoIndireto;
    using Infrastructure.Data.Core.Interfaces;
    using Application.Core.Projections.IndustriasProjection.IncidenciasCustoIndiretos;
    using Dto.Industrias.IncidenciasCustoIndireto;

    public class IncidenciaCustoIndiretoAppService : CrudAppService<IncidenciaCustoIndireto, IncidenciaCustoIndiretoDto>,
        IIncidenciaCustoIndiretoAppService
    {
        public IncidenciaCustoIndiretoAppService(
            IRepositoryRead<IncidenciaCustoIndireto> repositoryRead, 
            IRepositoryWrite<IncidenciaCustoIndireto> repositoryWrite) 
            : base(repositoryRead, repositoryWrite)
        {
            
        }

        /// <summary>
        /// Builds an entity from the DTO without any company identifier, because the caller's
        /// identity never reaches this conversion.
        /// </summary>
        protected override IncidenciaCustoIndireto Morfar(IncidenciaCustoIndiretoDto dto)
        {
            return IncidenciaCustoIndiretoProjection.Morfar(dto);
        }

        protected override IncidenciaCustoIndiretoDto Projetar(IncidenciaCustoIndireto objeto)
        {
            return IncidenciaCustoIndiretoProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Projects a whole sequence in one call instead of mapping each item through the
        /// single-object overload.
        /// </summary>
        protected override IEnumerable<IncidenciaCustoIndiretoDto> Projetar(IEnumerable<IncidenciaCustoIndireto> lista)
        {
            return IncidenciaCustoIndiretoProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
