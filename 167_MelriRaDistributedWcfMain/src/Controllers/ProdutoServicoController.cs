/*
 * Serves company products and services over WCF, mostly by forwarding to the injected mobile
 * application service, often along with the calling user's identity. The paged listing converts
 * its paging text the same way as the other controllers. ObterEstoque differs from the rest: it
 * reshapes the service result into a JSON string inside its own ApiData and turns failures into an
 * Exception message instead of letting them propagate.
 */
using System;
using System.IO;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Newtonsoft.Json;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
	[ServiceBehavior(
	 InstanceContextMode = InstanceContextMode.PerCall,
	 ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[WebHttp(Endpoint = "produtos-servicos")]
	public class ProdutoServicoController : IProdutoServicoController
	{
		private readonly IProdutoServicoMobileAppService _appService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public ProdutoServicoController(IUsuarioIdentity usuarioIdentity,
			IProdutoServicoMobileAppService appService)
		{
			_usuarioIdentity = usuarioIdentity;
			_appService = appService;
		}

		public ApiData<ProdutoServicoEmpresaMobileDto> ObterProdutoServicoEmpresa(string produtoServicoEmpresaReferencia)
		{
			return _appService.Obter(produtoServicoEmpresaReferencia, _usuarioIdentity);
		}

		/// <summary>
		/// The fourth argument is the constant false for every call from here. A pagina above 32767
		/// makes Convert.ToInt16 throw OverflowException before the service runs.
		/// </summary>
		public async Task<ApiData<System.Collections.Generic.IEnumerable<ProdutoServicoEmpresaMobileDto>>> Obter(string pagina, string registros, string lastTs)
		{
			return await _appService.Obter(Convert.ToInt16(pagina),
				Convert.ToInt32(registros), HelperString.ToTimeSpan(lastTs),
				false, _usuarioIdentity);
		}

		public ApiData<string> ObterImagem(string produtoEmpresaReferencia)
		{
			return _appService.ObterImagem(produtoEmpresaReferencia);
		}

		public async Task<ApiData<string>> ObterEstoque(string estoqueReferencia)
		{
			var result = new ApiData<string>();

			try
			{
				var data = await _appService.ObterEstoque(estoqueReferencia);
				// A non-empty Exception from the service is rethrown, so the catch below builds
				// the same error-only result as it does for a thrown failure.
				if (!string.IsNullOrEmpty(data.Exception))
					throw new Exception(data.Exception);

				// The stock data is serialized with Newtonsoft.Json, so clients receive it as JSON
				// text inside Data, for example a list arrives as a "[...]" string.
				result.Data = JsonConvert.SerializeObject(data.Data);

				return result;
			}
			catch (Exception ex)
			{
				// Any failure ends here, including a null service result being read at
				// data.Exception. Only the message is kept, and this method never sets Data.
				result.Exception = ex.Message;

				return result;
			}


		}

		/// <summary>
		/// The service's Stream is returned directly rather than inside ApiData, so errors are not
		/// wrapped by this method.
		/// </summary>
		public Stream ObterImagemRenderizada(string produtoEmpresaReferencia)
		{
			return _appService.ObterImagemRenderizada(produtoEmpresaReferencia);
		}

		public async Task<ApiData<ProdutoServicoEmpresaMobileDto>> Alterar(ProdutoServicoMobileDto dto)
		{
			return await _appService.Alterar(dto, _usuarioIdentity);
		}
	}
}
