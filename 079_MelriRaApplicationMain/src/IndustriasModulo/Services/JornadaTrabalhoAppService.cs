/*
 * Reads and saves the working-hours record (JornadaTrabalho) of the caller's company without the
 * generic CRUD base. Obter looks the record up by the identity's IdEmpresa, and Salvar writes a
 * DTO back under that same IdEmpresa, so both are keyed by the caller's company and not by
 * anything in the DTO.
 */
namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    using System.Linq;
    using Contracts.IndustriasModulo;
    using System.Threading.Tasks;
    using Domain.Core;
    using Domain.Main.Aggregates.IndustriasAgg.JornadasTrabalho;
    using Infrastructure.Data.Core.Interfaces;
    using Infrastructure.Crosscutting.Interfaces;
    using Application.Core.Projections.IndustriasProjection.JornadasTrabalho;
    using Dto.Industrias.JornadasTrabalho;

    public class JornadaTrabalhoAppService : IJornadaTrabalhoAppService
    {
        private readonly IRepositoryRead<JornadaTrabalho> _repositoryRead;
        private readonly IRepositoryBaseWrite<JornadaTrabalho> _repositoryWrite;

        public JornadaTrabalhoAppService(
            IRepositoryRead<JornadaTrabalho> repositoryRead,
            IRepositoryBaseWrite<JornadaTrabalho> repositoryWrite)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
        }

        public async Task<JornadaTrabalhoDto> Obter(IUsuarioIdentity usuarioIdentity)
        {
            // If several records match the company, only the first one returned is used.
            var jornada = (await _repositoryRead.FindAsync(EntityBaseEmpresaSpecification<JornadaTrabalho>
                .PorEmpresa(usuarioIdentity.IdEmpresa))).FirstOrDefault();

            // With no stored record, an empty DTO is returned instead of null.
            return jornada == null
                ? new JornadaTrabalhoDto()
                : JornadaTrabalhoProjection.ProjectedAsDto(jornada);
        }

        public async Task<JornadaTrabalhoDto> Salvar(JornadaTrabalhoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var jornada = JornadaTrabalhoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

            await _repositoryWrite.UpdateAsync(jornada);

            // The DTO returned is projected from the same entity instance handed to UpdateAsync
            // and is not read back from the repository.
            return JornadaTrabalhoProjection.ProjectedAsDto(jornada);

        }
    }
}
