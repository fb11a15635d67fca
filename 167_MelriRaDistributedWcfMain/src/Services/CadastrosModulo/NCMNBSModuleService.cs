/*
 * Exposes NCMNBS records as a WCF service with three operations: update, lookup by code plus IBGE
 * code, and paged search of active records. Each operation makes one call on the injected
 * application service and returns its result unchanged. Update and search also pass the current
 * user's identity, while the lookup sends only its two arguments.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall makes WCF create a new instance for each request, so the instance is never shared
    /// between calls, and Multiple concurrency has no per-instance state to coordinate.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class NCMNBSModuleService : INCMNBSModuleService
    {
        private readonly INCMNBSAppService _ncmnbsAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public NCMNBSModuleService(INCMNBSAppService ncmnbsAppService, IUsuarioIdentity usuarioIdentity)
        {
            _ncmnbsAppService = ncmnbsAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The enum types are written out in full because this file does not import their
        /// namespace. They are cast to int because the attribute properties are assigned integers.
        /// </summary>
        [Permissao(Modulo = (int)MelriRa.Infrastructure.Crosscutting.Enums.Modulo.CadastroNCMNBS, Direito = (int)MelriRa.Infrastructure.Crosscutting.Enums.Direito.Atualizar)]
        public async Task<NCMNBSDto> AtualizarAsync(NCMNBSDto dto)
        {
            return await _ncmnbsAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Unlike the other two operations, this one is synchronous, so the request thread blocks
        /// until the application service returns. The user identity is not passed along.
        /// </summary>
        [Permissao(Modulo = (int)MelriRa.Infrastructure.Crosscutting.Enums.Modulo.CadastroNCMNBS, Direito = (int)MelriRa.Infrastructure.Crosscutting.Enums.Direito.Pesquisar)]
        public NCMNBSDto ObterPorCodigo(string codigo, int codigoIbge)
        {
            return _ncmnbsAppService.ObterPorCodigo(codigo, codigoIbge);
        }

        [Permissao(Modulo = (int)MelriRa.Infrastructure.Crosscutting.Enums.Modulo.CadastroNCMNBS, Direito = (int)MelriRa.Infrastructure.Crosscutting.Enums.Direito.Pesquisar)]
        public async Task<Application.Main.Dto.PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _ncmnbsAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }
    }
}
