/*
 * Reads and saves a single PIS/COFINS entry relation record through separate read and write
 * repositories. Reading takes the first record of an unfiltered query and projects it to a DTO.
 * Saving converts the DTO back to an entity, updates it asynchronously and projects the same
 * entity instance back.
 */
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.EntradasModulo;
using MelriRa.Application.Core.Projections.EntradasProjection;
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.EntradasModulo.Services
{
    public class RelacaoPisCofinsEntradaAppService : IRelacaoPisCofinsEntradaAppService
    {
        private readonly IRepositoryBaseWrite<RelacaoPisCofinsEntrada> _relacaoPisCofinsEntradaRepositoryWrite;
        private readonly IRepositoryRead<RelacaoPisCofinsEntrada> _relacaoPisCofinsEntradaRepositoryRead;

        public RelacaoPisCofinsEntradaAppService(IRepositoryRead<RelacaoPisCofinsEntrada> relacaoPisCofinsEntradaRepositoryRead, IRepositoryBaseWrite<RelacaoPisCofinsEntrada> relacaoPisCofinsEntradaRepositoryWrite)
        {
            _relacaoPisCofinsEntradaRepositoryRead = relacaoPisCofinsEntradaRepositoryRead;
            _relacaoPisCofinsEntradaRepositoryWrite = relacaoPisCofinsEntradaRepositoryWrite;
        }

        public RelacaoPisCofinsEntradaDto ObterRelacaoPisCofinsEntrada()
        {
            // Only the first record of the unfiltered query is used; when there are none,
            // FirstOrDefault yields null and that null goes to ProjectedAsDto.
            return RelacaoPisCofinsEntradaProjection.ProjectedAsDto(_relacaoPisCofinsEntradaRepositoryRead.Find(EntityBaseSpecification<RelacaoPisCofinsEntrada>.All()).FirstOrDefault());
        }

        public async Task<RelacaoPisCofinsEntradaDto> Salvar(RelacaoPisCofinsEntradaDto dto)
        {
            var relacaoPisCofinsEntrada = RelacaoPisCofinsEntradaProjection.Morfar(dto);
            // Saving always goes through UpdateAsync, never an insert, so the record is expected
            // to exist already.
            await _relacaoPisCofinsEntradaRepositoryWrite.UpdateAsync(relacaoPisCofinsEntrada);

            // The DTO is built from the entity sent to UpdateAsync, not re-read from the
            // repository.
            return RelacaoPisCofinsEntradaProjection.ProjectedAsDto(relacaoPisCofinsEntrada);
        }
    }
}
