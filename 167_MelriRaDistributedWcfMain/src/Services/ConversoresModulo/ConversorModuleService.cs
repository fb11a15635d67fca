/*
 * WCF endpoint that forwards conversion requests for people and for company product/service
 * records to the application conversion service, with a new instance per call and concurrent calls
 * allowed.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.ConversoresModulo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.ConversoresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.ConversoresModulo
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[WebHttpAttribute]
	public class ConversorModuleService : IConversorModuleService
	{
		private readonly IConversorAppService _conversorAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public ConversorModuleService(IConversorAppService conversorAppService, IUsuarioIdentity usuarioIdentity)
		{
			_conversorAppService = conversorAppService;
			_usuarioIdentity = usuarioIdentity;
		}

		/// <summary>
		/// Passes only the DTO; unlike the product/service call, the caller's identity is not
		/// forwarded.
		/// </summary>
		public async Task<string> AdicionarPessoa(PessoaDto obj)
		{
			return await _conversorAppService.AdicionarPessoa(obj);
		}

		public async Task<string> AdicionarProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
		{
			// The injected IUsuarioIdentity is handed to the app service together with the DTO.
			return await _conversorAppService.AdicionarProdutoServicoEmpresa(produtoServicoEmpresaDto, _usuarioIdentity);
		}
	}
}
