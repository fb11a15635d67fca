/*
 * Adds and lists MaterialAro records. Adicionar checks the DTO, converts it to an entity through
 * MaterialAroProjection, hands it to the write repository and returns it projected back to a DTO.
 * ObterMateriaisAro queries the read repository and projects the matches to DTOs.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using System.Collections.Generic;

    using Application.Core.Contracts.CadastrosModulo;
    using Application.Core.Projections.CadastrosProjection.Pessoas;

    using Domain.Core;
    using Domain.Main.Aggregates.CadastrosAgg.MateriaisAro;

    using Dto.Cadastros.MateriaisAro;

    using Infrastructure.Data.Core.Interfaces;
    using Infrastructure.Crosscutting.Validation;
    using System.Threading.Tasks;

    public class MaterialAroAppService : IMaterialAroAppService, IAdicionarAppService<MaterialAroDto>
    {
        /// <summary>
        /// Writes and reads use separate injected repositories; Adicionar only writes and
        /// ObterMateriaisAro only reads.
        /// </summary>
        private readonly IRepositoryBaseWrite<MaterialAro> _materialAroRepositoryWrite;
        private readonly IRepositoryRead<MaterialAro> _materialAroRepositoryRead;

        public MaterialAroAppService(
            IRepositoryBaseWrite<MaterialAro> materialAroRepositoryWrite,
            IRepositoryRead<MaterialAro> materialAroRepositoryRead)
        {
            this._materialAroRepositoryWrite = materialAroRepositoryWrite;
            this._materialAroRepositoryRead = materialAroRepositoryRead;
        }

        public async Task<MaterialAroDto> Adicionar(MaterialAroDto materialAroDto)
        {
            // The not-null assertion runs first, so Morfar and Add are reached only after the DTO
            // passes it.
            AssertionConcern.AssertArgumentNotNull(materialAroDto, nameof(MaterialAroDto));

            MaterialAro materialAro = MaterialAroProjection.Morfar(materialAroDto);
            this._materialAroRepositoryWrite.Add(materialAro);

            // The returned DTO is projected from the entity passed to Add, not from the input DTO,
            // inside a task started by Task.Factory.StartNew.
            return await Task.Factory.StartNew(() => MaterialAroProjection.ProjectedAsDto(materialAro));
        }

        public IEnumerable<MaterialAroDto> ObterMateriaisAro()
        {
            // The query uses EntityBaseSpecification All, and no filtering or paging is added here
            // before projection.
            return MaterialAroProjection.ProjectedAsCollectionDto(this._materialAroRepositoryRead.Find(EntityBaseSpecification<MaterialAro>.All()));
        }
    }
}
