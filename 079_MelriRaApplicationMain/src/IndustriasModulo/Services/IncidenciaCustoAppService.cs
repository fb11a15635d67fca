/*
 * Supplies CRUD for IncidenciaCusto by deriving from CrudAppService and overriding its three
 * conversion members. All mapping work goes to IncidenciaCustoProjection, and the class keeps no
 * state beyond what the base constructor receives.
 */
namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    using Contracts.IndustriasModulo;
    using CadastrosModulo.Services;
    using System.Collections.Generic;
    using Domain.Main.Aggregates.IndustriasAgg.IncidenciasCusto;
    using Infrastructure.Data.Core.Interfaces;
    using Application.Core.Projections.IndustriasProjection.IncidenciasCusto;
    using Dto.Industrias.IncidenciasCusto;

    public class IncidenciaCustoAppService : CrudAppService<IncidenciaCusto, IncidenciaCustoDto>,
        IIncidenciaCustoAppService
    {
        /// <summary>
        /// Both repositories go straight to the base constructor; this class keeps no fields of its
        /// own.
        /// </summary>
        public IncidenciaCustoAppService(
            IRepositoryRead<IncidenciaCusto> repositoryRead, 
            IRepositoryWrite<IncidenciaCusto> repositoryWrite) 
            : base(repositoryRead, repositoryWrite)
        {
            
        }

        protected override IncidenciaCusto Morfar(IncidenciaCustoDto dto)
        {
            return IncidenciaCustoProjection.Morfar(dto);
        }

        protected override IncidenciaCustoDto Projetar(IncidenciaCusto objeto)
        {
            return IncidenciaCustoProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Collection counterpart of the single-object Projetar, which hands the whole sequence to
        /// the projection in one call.
        /// </summary>
        protected override IEnumerable<IncidenciaCustoDto> Projetar(IEnumerable<IncidenciaCusto> lista)
        {
            return IncidenciaCustoProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
