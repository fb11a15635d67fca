/*
 * Provides CRUD for Feriado records scoped by company, deriving from CrudEmpresaAppService instead
 * of the plain CrudAppService. The DTO-to-entity conversion receives the caller's identity and
 * puts its IdEmpresa onto the entity, while the reverse projections go to FeriadoProjection
 * unchanged.
 */
namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    using Contracts.IndustriasModulo;
    using System.Collections.Generic;
    using Domain.Main.Aggregates.IndustriasAgg.Feriados;
    using Infrastructure.Data.Core.Interfaces;
    using Application.Core.Projections.IndustriasProjection.Feriados;
    using Infrastructure.Crosscutting.Interfaces;
    using Domain.Main.Aggregates.CadastrosAgg.Usuarios;
    using Dto.Industrias.Feriados;
    using CadastrosModulo.Services;

    public class FeriadoAppService : CrudEmpresaAppService<Feriado, FeriadoDto>,
        IFeriadoAppService
    {



        public FeriadoAppService(
            IRepositoryRead<Feriado> repositoryRead, 
            IRepositoryWrite<Feriado> repositoryWrite) 
            : base(repositoryRead, repositoryWrite)
        {
            
        }

        /// <summary>
        /// The company comes from usuarioIdentity and not from the DTO, so a holiday is always
        /// built under the caller's own IdEmpresa.
        /// </summary>
        protected override Feriado Morfar(FeriadoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return FeriadoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override FeriadoDto Projetar(Feriado internacao)
        {
            return FeriadoProjection.ProjectedAsDto(internacao);
        }

        protected override IEnumerable<FeriadoDto> Projetar(IEnumerable<Feriado> lista)
        {
            return FeriadoProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
