/*
 * Declares shift handling per company: asynchronous open and close of a JornadaDto, retrieval of
 * the open shift, a synchronous build of opening data, and the inherited active search.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IJornadaAppService : IPesquisaAtivosEmpresaAppService
    {
        Task Abrir(JornadaDto jornadaDto, string idEmpresa);
        Task Fechar(JornadaDto jornadaDto, string idEmpresa);
        Task<JornadaDto> ObterJornadaAberta(string idEmpresa);
        JornadaDto ObterDadosAberturaJornada(string idEmpresa);
    }
}
