/*
 * Adapts Frete entities to the company-scoped CRUD base class. The base class does the reading and
 * writing through the two repositories passed in, and calls back into the three overrides here to
 * convert between FreteDto and Frete through FreteProjection.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Services;
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Fretes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Core = MelriRa.Application.Core;


namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class FreteAppService : CrudEmpresaAppService<Frete, FreteDto>, IFreteAppService
    {
        public FreteAppService(IRepositoryEmpresaRead<Frete> repositoryRead,
            IRepositoryWrite<Frete> repositoryWrite)
            : base(repositoryRead, repositoryWrite)
        {
        }

        /// <summary>
        /// Converts an incoming DTO to an entity by passing the DTO to the projection together with
        /// the IdEmpresa taken from the calling user's identity.
        /// </summary>
        protected override Frete Morfar(FreteDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return Core.Projections.CadastrosProjection.FreteProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override FreteDto Projetar(Frete internacao)
        {
            return Core.Projections.CadastrosProjection.FreteProjection.ProjectedAsDto(internacao);
        }

        /// <summary>
        /// Collection form of Projetar, which hands the whole sequence to FreteProjection in one
        /// call instead of mapping items one by one.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<FreteDto> Projetar(
            System.Collections.Generic.IEnumerable<Frete> lista)
        {
            return Core.Projections.CadastrosProjection.FreteProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
