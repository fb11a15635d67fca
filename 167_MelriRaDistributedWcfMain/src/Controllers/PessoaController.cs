/*
 * Serves person records to mobile clients over WCF through one list operation per person category,
 * plus a single-client lookup, extra information, pending receivables, card administrators, a
 * phone search and a save. Every category list takes its paging and last-timestamp values as
 * strings, converts them, and calls the same paged Obter overload with a fixed TipoPessoaCadastro
 * value, so the categories differ only in that argument. The injected identity of the calling user
 * is passed on only when saving a client. PerCall instancing gives each request its own controller
 * instance.
 */
using System;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
	[ServiceBehavior(
	 InstanceContextMode = InstanceContextMode.PerCall,
	 ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[WebHttp(Endpoint = "pessoas")]
	public class PessoaController : IPessoaController
	{
		private readonly IPessoaMobileAppService _appService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public PessoaController(IPessoaMobileAppService appService,
			IUsuarioIdentity usuarioIdentity)
		{
			_appService = appService;
			_usuarioIdentity = usuarioIdentity;
		}


		/// <summary>
		/// This is a synchronous lookup of one person by its reference string, always as
		/// TipoPessoaCadastro.Cliente, and the reference reaches the service exactly as received.
		/// </summary>
		public ApiData<PessoaMobileDto2> ObterCliente(string pessoaReferencia)
		{
			return _appService.Obter(pessoaReferencia, TipoPessoaCadastro.Cliente);
		}

        public async Task<ApiData<PessoaOutrasInformacoesDto>> ObterOutrasInformacoes(string pessoaReferencia)
        {
            return await _appService.ObterOutrasInformacoes(pessoaReferencia);
        }

        public async Task<ApiData<System.Collections.Generic.IEnumerable<ParcelaMobileDto>>> ObterRecebimentosPendentes(string pessoaReferencia)
        {
            return await _appService.ObterRecebimentosPendentes(pessoaReferencia);
        }

        /// <summary>
        /// The conversions run before the service is called, so bad input fails here.
        /// Convert.ToInt16 accepts only -32768 to 32767, so a pagina of "40000" throws
        /// OverflowException, while the same text as registros passes Convert.ToInt32. A null
        /// string converts to 0, and non-numeric text throws FormatException.
        /// </summary>
        public async Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterClientes(string pagina, string registros, string lastTs)
		{
			return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros),
				HelperString.ToTimeSpan(lastTs), TipoPessoaCadastro.Cliente);
		}

		/// <summary>
		/// This uses the same conversions and overload as ObterClientes, and the methods below
		/// repeat the pattern. Only the TipoPessoaCadastro value changes, here Vendedor.
		/// </summary>
		public async Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterVendedores(string pagina, string registros, string lastTs)
		{
			return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros),
				HelperString.ToTimeSpan(lastTs), TipoPessoaCadastro.Vendedor);
		}

		public async Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterFrentistas(string pagina, string registros, string lastTs)
		{
			return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros),
				HelperString.ToTimeSpan(lastTs), TipoPessoaCadastro.Frentista);
		}

		public async Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterTransportadoras(string pagina, string registros, string lastTs)
		{
			return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros),
				HelperString.ToTimeSpan(lastTs), TipoPessoaCadastro.Transportadora);
		}

		public async Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterTecnicos(string pagina, string registros, string lastTs)
		{
			return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros),
				HelperString.ToTimeSpan(lastTs), TipoPessoaCadastro.Tecnico);
		}

        /// <summary>
        /// Unlike the category lists, this sends no page, record count or timestamp to the service.
        /// </summary>
        public async Task<ApiData<System.Collections.Generic.IEnumerable<AdministradoraCartaoMobileDto>>> ObterAdministradorasCartao() {
            return await _appService.ObterAministradorasCartao();
        }

        public async Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterPrescritores(string pagina, string registros, string lastTs)
		{
			return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros),
				HelperString.ToTimeSpan(lastTs), TipoPessoaCadastro.Prescritor);
		}

		/// <summary>
		/// This is the only operation in this controller that uses the injected user identity. It
		/// hands both the incoming DTO and the identity to the service and returns the service's
		/// ApiData as is.
		/// </summary>
		public async Task<ApiData<PessoaMobileDto2>> SalvarCliente(PessoaMobileDto2 dto)
		{
			return await _appService.SalvarCliente(dto, _usuarioIdentity);
		}

		public async Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterEntregadores(string pagina, string registros, string lastTs)
		{
			return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros),
				HelperString.ToTimeSpan(lastTs), TipoPessoaCadastro.Entregador);
		}

		/// <summary>
		/// The phone text is passed through unconverted and without paging, so any size limit on
		/// the result rests with the service.
		/// </summary>
		public async Task<ApiData<System.Collections.Generic.IEnumerable<PessoaMobileDto2>>> ObterClientesPorTelefone(string telefone)
		{
			return await _appService.ObterClientesPorTelefone(telefone);
		}
	}
}
