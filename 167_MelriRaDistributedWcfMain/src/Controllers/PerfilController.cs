/*
 * Exposes the profile list as a WCF operation that forwards straight to the injected profile
 * application service. Because the instance mode is PerCall, each request gets its own controller.
 */
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
	[ServiceBehavior(
	 InstanceContextMode = InstanceContextMode.PerCall,
	 ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[WebHttp(Endpoint = "perfis")]
	public class PerfilController : IPerfilController
	{
		private readonly IPerfilMobileAppService _perfilAppService;

		public PerfilController(IPerfilMobileAppService perfilAppService)
		{
			_perfilAppService = perfilAppService;
		}

		/// <summary>
		/// The service's ApiData result, including any Exception it carries, is returned unchanged,
		/// since nothing here inspects or reshapes it.
		/// </summary>
		public async Task<ApiData<System.Collections.Generic.IEnumerable<PerfilMobileDto2>>> Obter()
		{
			return await _perfilAppService.Obter();
		}
	}
}
