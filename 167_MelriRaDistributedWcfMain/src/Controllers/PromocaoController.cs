/*
 * Exposes promotions to mobile clients over WCF by forwarding requests, together with the calling
 * user's injected identity, to the promotion application service. Each request gets its own
 * controller instance through PerCall instancing.
 */
using System;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
	[ServiceBehavior(
	 InstanceContextMode = InstanceContextMode.PerCall,
	 ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[WebHttp(Endpoint = "promocoesmobile")]
	public class PromocaoController : IPromocaoController
	{
		private readonly IPromocaoAppService _appService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public PromocaoController(IUsuarioIdentity usuarioIdentity,
			IPromocaoAppService appService)
		{
			_usuarioIdentity = usuarioIdentity;
			_appService = appService;
		}

		/// <summary>
		/// Unlike the other controllers, pagina, tamanho and versao are passed on as raw strings.
		/// Parsing and range checks are therefore left to ObterMobile, and no conversion error can
		/// arise in this method.
		/// </summary>
		public async Task<ApiData<System.Collections.Generic.IEnumerable<PromocaoDto>>> obter(string pagina, string tamanho, string versao)
		{
			return await _appService.ObterMobile(pagina, tamanho, versao, _usuarioIdentity);
		}
	}
}
