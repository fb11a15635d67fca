/*
 * Exposes reading and saving of the social-charges record over WCF by forwarding each call to
 * IEncargoSocialAppService with the caller's IUsuarioIdentity. Both operations demand the same
 * module and right, so saving is not split into separate add and update rights.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class EncargoSocialModuleService : IEncargoSocialModuleService
	{
		private readonly IEncargoSocialAppService _encargoSocialAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public EncargoSocialModuleService(
			IEncargoSocialAppService encargoSocialAppService, 
			IUsuarioIdentity usuarioIdentity)
		{
			_encargoSocialAppService = encargoSocialAppService;
			_usuarioIdentity = usuarioIdentity;
		}

		/// <summary>
		/// Salvar returns no value, so the client receives only completion or an exception.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 95, Direito = 1)]
		public async Task SalvarAsync(EncargoSocialDto dto)
			=> await _encargoSocialAppService.Salvar(dto, _usuarioIdentity);

		/// <summary>
		/// No key is taken, and Obter receives just the identity.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 95, Direito = 1)]
		public async Task<EncargoSocialDto> ObterDtoAsync()
			=> await _encargoSocialAppService.Obter(_usuarioIdentity);
	}
}
