/*
 * Exposes CRUD operations for FaseProducao through the generic CrudAppService and supplies only
 * the conversions between the entity and FaseProducaoDto. Each override forwards straight to
 * FaseProducaoProjection, so the mapping rules live there and not here.
 */
namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    using Contracts.IndustriasModulo;
    using CadastrosModulo.Services;
    using System.Collections.Generic;
    using Domain.Main.Aggregates.IndustriasAgg.FasesProducao;
    using Infrastructure.Data.Core.Interfaces;
    using Application.Core.Projections.IndustriasProjection.FasesProducao;
    using Domain.Main.Aggregates.CadastrosAgg.Usuarios;
    using Dto.Industrias.FasesProducao;

    /// <summary>
    /// Passing both type arguments binds the inherited CRUD members to this entity and DTO pair.
    /// </summary>
    public class FaseProducaoAppService : CrudAppService<FaseProducao, FaseProducaoDto>,
        IFaseProducaoAppService
    {
        public FaseProducaoAppService(
            IRepositoryRead<FaseProducao> repositoryRead, 
            IRepositoryWrite<FaseProducao> repositoryWrite) 
            : base(repositoryRead, repositoryWrite)
        {
            
        }

        /// <summary>
        /// Turns an incoming DTO into an entity; no company identifier is supplied here, unlike the
        /// company-scoped services.
        /// </summary>
        protected override FaseProducao Morfar(FaseProducaoDto dto)
        {
            return FaseProducaoProjection.Morfar(dto);
        }

        protected override FaseProducaoDto Projetar(FaseProducao objeto)
        {
            return FaseProducaoProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<FaseProducaoDto> Projetar(IEnumerable<FaseProducao> lista)
        {
            return FaseProducaoProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
