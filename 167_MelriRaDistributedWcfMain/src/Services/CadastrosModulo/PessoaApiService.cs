/*
 * Forwards person-related queries and a customer save from a WCF service to application services,
 * returning each one's ApiData result unchanged. Every operation except administradorasCartao goes
 * to IPessoaAppService, which receives the paging, size and timestamp arguments as the raw strings
 * the caller sent. administradorasCartao takes no arguments and goes to IPessoaMobileAppService.
 * No parsing, validation or state lives here.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall instancing gives every request a fresh instance, so the readonly fields are never
    /// shared across calls and ConcurrencyMode.Multiple has no shared state to guard.
    /// </summary>
    [ApplicationErrorHandler]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [WebHttp]
    public class PessoaApiService : IPessoasApiService
    {
        private readonly IPessoaMobileAppService _pessoaMobileAppService;
        private readonly IPessoaAppService _appService;

        /// <summary>
        /// WCF's default instancing needs a parameterless constructor, so the host must supply both
        /// application services each time it builds a per-call instance.
        /// </summary>
        public PessoaApiService(
            IPessoaAppService appService,
            IPessoaMobileAppService pessoaMobileAppService)
        {
            _appService = appService;
            _pessoaMobileAppService = pessoaMobileAppService;
        }

        public async Task<ApiData<IEnumerable<EmpresaMobileDto>>> emitentes(string pagina, string tamanho)
        {
            var data = await _appService.Emitentes(pagina, tamanho);

            return data;
        }

        public async Task<ApiData<IEnumerable<FrentistaMobileDto>>> frentistas(string pagina, string tamanho)
        {
            var data = await _appService.Frentistas(pagina, tamanho);

            return data;
        }

        public async Task<ApiData<IEnumerable<AdministradoraCartaoMobileDto>>> administradorasCartao()
        {
            var data = await _pessoaMobileAppService.ObterAministradorasCartao();

            return data;
        }

        /// <summary>
        /// cliente is the only operation in this class that declares the read-right Demand on
        /// CadastrosCentralPessoas; the other operations carry no Permissao attribute.
        /// </summary>
        [Permissao(
            System.Security.Permissions.SecurityAction.Demand,
            Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
            Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<ApiData<ClienteMobileDto>> cliente(string documento)
        {
            var clienteMobileDtos = await _appService.Cliente(documento);
            return clienteMobileDtos;
        }

        
        public async Task<ApiData<IEnumerable<ClienteMobileDto>>> clientes(string pagina, string tamanho, string dataHora)
        {
            var data = await _appService.Clientes(pagina, tamanho, dataHora);

            return data;
        }

        public async Task<ApiData<IEnumerable<VendedorMobileDto>>> vendedores(string pagina, string tamanho, string dataHora)
        {
            var data = await _appService.Vendedores(pagina, tamanho, dataHora);

            return data;
        }

        /// <summary>
        /// The customer arrives as one string and is passed on as is; turning it into data and
        /// checking it is left to SalvarCliente.
        /// </summary>
        public async Task<ApiData<ClienteMobileDto>> salvarCliente(string cliente)
        {
            var clienteMobileDto = await _appService.SalvarCliente(cliente);
            return clienteMobileDto;
        }
    }
}
