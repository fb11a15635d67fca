/*
 * Exposes two WCF operations over ConsultaServicoCreditoDto records, each a thin pass-through to
 * IConsultaServicoCreditoAppService. WCF creates a fresh instance for each call, so the two stored
 * collaborators belong to one request even though concurrency is set to Multiple. Each operation
 * carries a PermissaoAttribute demand on the Pessoa module, and ApplicationErrorHandler and
 * Protected apply to the whole class.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler, Protected]
    public class ConsultaServicoCreditoModuleService : IConsultaServicoCreditoModuleService
    {
        private readonly IConsultaServicoCreditoAppService _consultaServicoCreditoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ConsultaServicoCreditoModuleService(IConsultaServicoCreditoAppService consultaServicoCreditoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _consultaServicoCreditoAppService = consultaServicoCreditoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Saving demands the literal right value 4 on the Pessoa module rather than a named
        /// Direitos member. The caller's identity is passed along with the DTO, and nothing is
        /// returned.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.Pessoa, Direito = 4)]
        public async Task Salvar(ConsultaServicoCreditoDto dto)
        {
            await _consultaServicoCreditoAppService.Salvar(dto,_usuarioIdentity);
        }

        /// <summary>
        /// Reading needs only Pesquisar and does not forward the identity. The result is whatever
        /// sequence the app service returns for the given reference.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.Pessoa, Direito = Direitos.Pesquisar)]
        public async Task<IEnumerable<ConsultaServicoCreditoDto>> Obter(string pessoaReferencia)
        {
            return await _consultaServicoCreditoAppService.Obter(pessoaReferencia);
        }
    }

}
