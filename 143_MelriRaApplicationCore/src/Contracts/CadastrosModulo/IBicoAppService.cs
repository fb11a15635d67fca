/*
 * Contract for fuel pump nozzles per company. It has inherited company CRUD, search and update for
 * BicoDto, plus price lookup, nozzle listing and saving of nozzle changes.
 */
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IBicoAppService : ICrudEmpresaAppService<BicoDto>,
        IAdicionarEmpresaAppService<BicoDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<BicoDto>
    {
        IEnumerable<KeyValuePair<string, decimal>> ObterPrecosBicos(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Filters by the integer nozzle numbers passed in, while ObterTodosBicos takes only the
        /// company id.
        /// </summary>
        IEnumerable<BicoDto> ObterBicos(IEnumerable<int> bicosNoSoftware, string idEmpresa);
        IEnumerable<BicoDto> ObterTodosBicos(string idEmpresa);
        Task SalvarAlteracaoBico(IEnumerable<BicoDto> bicosDto, IUsuarioIdentity usuarioIdentity);
    }
}
