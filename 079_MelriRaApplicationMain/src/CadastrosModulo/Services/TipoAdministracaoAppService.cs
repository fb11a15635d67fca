/*
 * Adds administration types and lists them, with no update or activation operations. Adicionar
 * checks the DTO for null, converts it to an entity, passes it to the write repository and returns
 * it projected back to a DTO on a separate task. ObterTiposAdministracao loads records through the
 * base all-matching specification and projects the whole collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposAdministracao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class TipoAdministracaoAppService : ITipoAdministracaoAppService, IAdicionarAppService<TipoAdministracaoDto>
    {
        /// <summary>
        /// Unlike the IRepositoryWrite used by the other services here, this is a base write
        /// interface. Only Add is called on it.
        /// </summary>
        private readonly IRepositoryBaseWrite<TipoAdministracao> _tipoAdministracaoRepositoryWrite;
        private readonly IRepositoryRead<TipoAdministracao> _tipoAdministracaoRepositoryRead;


        public TipoAdministracaoAppService(IRepositoryBaseWrite<TipoAdministracao> tipoAdministracaoRepositoryWrite, IRepositoryRead<TipoAdministracao> tipoAdministracaoRepositoryRead)
        {
            _tipoAdministracaoRepositoryWrite = tipoAdministracaoRepositoryWrite;
            _tipoAdministracaoRepositoryRead = tipoAdministracaoRepositoryRead;
        }

        public async Task<TipoAdministracaoDto> Adicionar(TipoAdministracaoDto doseDto)
        {
            AssertionConcern.AssertArgumentNotNull(doseDto, "TipoAdministracaoDto");
            var tipoAdministracao = TipoAdministracaoProjection.Morfar(doseDto);
            _tipoAdministracaoRepositoryWrite.Add(tipoAdministracao);
            return await Task.Factory.StartNew(() => TipoAdministracaoProjection.ProjectedAsDto(tipoAdministracao));
        }

        public IEnumerable<TipoAdministracaoDto> ObterTiposAdministracao()
        {
            // The All specification places no filter, so every stored record is returned, and an
            // empty collection if none exist.
            return _tipoAdministracaoRepositoryRead.Find(EntityBaseSpecification<TipoAdministracao>.All()).ProjectedAsCollectionDto();
        }
    }
}
