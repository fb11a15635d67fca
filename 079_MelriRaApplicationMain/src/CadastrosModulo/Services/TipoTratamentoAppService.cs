/*
 * Connects the treatment-type entity and its DTO to the generic CRUD service base. Each conversion
 * is delegated to TipoTratamentoProjection, and two simple DTO helpers return task-wrapped
 * results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TiposTratamento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposTratamento;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class TipoTratamentoAppService : CrudAppService<TipoTratamento, TipoTratamentoDto>,ITipoTratamentoAppService
    {
        /// <summary>
        /// The read and write repositories are handed straight to the base class.
        /// </summary>
        public TipoTratamentoAppService(IRepositoryRead<TipoTratamento> tipoTratamentoRepositoryRead, IRepositoryWrite<TipoTratamento> tipoTratamentoRepositoryWrite)
            : base(tipoTratamentoRepositoryRead, tipoTratamentoRepositoryWrite)
        {
        }

        protected override TipoTratamento Morfar(TipoTratamentoDto dto)
        {
            return TipoTratamentoProjection.Morfar(dto);
        }

        protected override TipoTratamentoDto Projetar(TipoTratamento objeto)
        {
            return TipoTratamentoProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<TipoTratamentoDto> Projetar(IEnumerable<TipoTratamento> lista)
        {
            return TipoTratamentoProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// Returns the given DTO unchanged, wrapped in a task; no fields are filled in.
        /// </summary>
        public Task<TipoTratamentoDto> PreencherDto(TipoTratamentoDto dto)
        {
            return Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Produces a new, empty DTO on a task for callers that need a blank instance.
        /// </summary>
        public Task<TipoTratamentoDto> ObterDto()
        {
            return Task.Factory.StartNew(() => new TipoTratamentoDto());
        }
    }
}
