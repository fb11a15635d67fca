/*
 * Serves the JornadaTrabalho settings over WCF. ObterAsync reads the DTO and SalvarAsync stores
 * one, both by awaiting the application service with the injected IUsuarioIdentity passed
 * alongside.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]

    public class JornadaTrabalhoModuleService : IJornadaTrabalhoModuleService
    {
        private readonly IJornadaTrabalhoAppService _jornadaTrabalhoAppService;
        /// <summary>
        /// This is set once in the constructor and handed to both app-service calls. Nothing in
        /// this class reads it directly.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public JornadaTrabalhoModuleService(IJornadaTrabalhoAppService jornadaTrabalhoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _jornadaTrabalhoAppService = jornadaTrabalhoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

		[Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo =(int)EModulos.CadastrosJornadasTrabalho, Direito = (int)EDireito.Visualizar)]
        public async Task<JornadaTrabalhoDto> ObterAsync()
        {
			// Obter receives no key, only the identity, so which record comes back is decided by
			// the application service from that object.
			return await _jornadaTrabalhoAppService.Obter(_usuarioIdentity);
        }

		/// <summary>
		/// Saving demands the same Visualizar right as reading.
		/// </summary>
		[Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)EModulos.CadastrosJornadasTrabalho, Direito = (int)EDireito.Visualizar)]
		public async Task<JornadaTrabalhoDto> SalvarAsync(JornadaTrabalhoDto dto)
        {
			return await _jornadaTrabalhoAppService.Salvar(dto, _usuarioIdentity);
        }
    }
}
