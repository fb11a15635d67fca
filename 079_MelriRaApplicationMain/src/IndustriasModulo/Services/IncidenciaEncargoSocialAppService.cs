/*
 * Supplies CRUD for IncidenciaEncargoSocial by deriving from CrudAppService and overriding its
 * conversion members. Each conversion forwards to IncidenciaEncargoSocialProjection, so any change
 * to how fields map belongs in that projection and not in this class.
 */
namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    using Contracts.IndustriasModulo;
    using CadastrosModulo.Services;
    using System.Collections.Generic;
    using Domain.Main.Aggregates.IndustriasAgg.IncidenciasEncargoSocial;
    using Infrastructure.Data.Core.Interfaces;
    using Application.Core.Projections.IndustriasProjection.IncidenciasEncargoSocial;
    using Dto.Industrias.IncidenciasEncargoSocial;

    public class IncidenciaEncargoSocialAppService : CrudAppService<IncidenciaEncargoSocial, IncidenciaEncargoSocialDto>,
        IIncidenciaEncargoSocialAppService
    {
        public IncidenciaEncargoSocialAppService(
            IRepositoryRead<IncidenciaEncargoSocial> repositoryRead, 
            IRepositoryWrite<IncidenciaEncargoSocial> repositoryWrite) 
            : base(repositoryRead, repositoryWrite)
        {
            
        }

        /// <summary>
        /// Builds an entity from the DTO alone; unlike the company-scoped services, no IdEmpresa is
        /// passed in.
        /// </summary>
        protected override IncidenciaEncargoSocial Morfar(IncidenciaEncargoSocialDto dto)
        {
            return IncidenciaEncargoSocialProjection.Morfar(dto);
        }

        protected override IncidenciaEncargoSocialDto Projetar(IncidenciaEncargoSocial objeto)
        {
            return IncidenciaEncargoSocialProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Projects a whole sequence in one call instead of mapping each item through the
        /// single-object overload.
        /// </summary>
        protected override IEnumerable<IncidenciaEncargoSocialDto> Projetar(IEnumerable<IncidenciaEncargoSocial> lista)
        {
            return IncidenciaEncargoSocialProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
