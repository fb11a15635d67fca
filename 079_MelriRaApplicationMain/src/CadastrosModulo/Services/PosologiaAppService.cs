/*
 * Exposes create, read, update and delete operations for Posologia records by extending
 * CrudAppService and routing every conversion between entity and PosologiaDto through
 * PosologiaProjection. Lookups by reference string go through the inherited read repository.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Posologia;

using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias;

using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Domain.Core;


namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class PosologiaAppService : CrudAppService<Posologia, PosologiaDto>, IPosologiaAppService
    {
        public PosologiaAppService(IRepositoryRead<Posologia> posologiaRepositoryRead,
                                          IRepositoryWrite<Posologia> posologiaRepositoryWrite)
            : base(posologiaRepositoryRead, posologiaRepositoryWrite)
        {

        }

        /// <summary>
        /// Overrides the base class's dto-to-entity conversion hook.
        /// </summary>
        protected override Posologia Morfar(PosologiaDto dto)
        {
            return PosologiaProjection.Morfar(dto);
        }

        protected override PosologiaDto Projetar(Posologia objeto)
        {
            return PosologiaProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Converts a whole sequence in one projection call rather than projecting item by item.
        /// </summary>
        protected override IEnumerable<PosologiaDto> Projetar(IEnumerable<Posologia> lista)
        {
            return PosologiaProjection.ProjectedAsCollectionDto(lista);
        }

        public Task<PosologiaDto> PreencherDto(PosologiaDto dto)
        {
            // Runs a trivial lambda on the task scheduler that hands back the same dto unchanged.
            return Task.Factory.StartNew(() => dto);
        }

        public Task<PosologiaDto> ObterDto()
        {
            // Hands back a new, empty dto wrapped in a task.
            return Task.Factory.StartNew(() => new PosologiaDto());
        }

        public PosologiaDto ObterPosologia(string referencia)
        {
            // Parses the reference text into an id, loads the matching entity through the
            // inherited read repository, and projects it to a dto.
            return PosologiaProjection.ProjectedAsDto(_repositoryRead.GetById(HelperObjectId.TryParseReferencia(referencia)));
        }
    }
}
