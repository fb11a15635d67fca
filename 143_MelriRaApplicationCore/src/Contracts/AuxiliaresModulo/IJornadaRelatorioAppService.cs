/*
 * Declares one asynchronous query returning the ResumoJornadaDto summary for a jornada reference
 * within a company.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IJornadaRelatorioAppService
    {
        Task<ResumoJornadaDto> ObterResumoJornada(string jornadaReferencia, string idEmpresa);
    }
}
