using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.PlanoContasContabeis;
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Class to provide all services for module "Cadastros" to the entity "PlanoContaContabil".
    /// </summary>
    public class PlanoContaContabilAppService : CrudAppService<PlanoContaContabil, PlanoContaContabilDto>, IPlanoContaContabilAppService
    {
        /// <summary>
        /// Contructor of the class.
        /// </summary>
        /// <param name="repositoryRead">Reading repository for "PlanoContaContabil"</param>
        /// <param name="repositoryWrite">Writing repository for "PlanoContaContabil"</param>
        public PlanoContaContabilAppService(IRepositoryRead<PlanoContaContabil> repositoryRead, IRepositoryWrite<PlanoContaContabil> repositoryWrite) : base(repositoryRead, repositoryWrite) { }

        /// <summary>
        /// Method to convert a dto to the respective entity.
        /// </summary>
        protected override PlanoContaContabil Morfar(PlanoContaContabilDto dto)
        {
            // The base class calls this override to turn incoming client data into the stored
            // record; all field mapping lives in the shared projection, so any change to the
            // mapping goes there and not here.
            return PlanoContaContabilProjection.Morfar(dto);
        }

        /// <summary>
        /// Method to convert a entity to the respective dto.
        /// </summary>
        protected override PlanoContaContabilDto Projetar(PlanoContaContabil objeto)
        {
            // A single record is converted through the same projection used elsewhere, so clients
            // see identical shapes no matter which service returns them.
            return PlanoContaContabilProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Method to convert a list of entity to the respective list of dto.
        /// </summary>
        protected override IEnumerable<PlanoContaContabilDto> Projetar(IEnumerable<PlanoContaContabil> lista)
        {
            // Lists use the projection's own collection method rather than calling the
            // single-record override for each item, so per-item rules must stay consistent in both
            // places.
            return PlanoContaContabilProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
