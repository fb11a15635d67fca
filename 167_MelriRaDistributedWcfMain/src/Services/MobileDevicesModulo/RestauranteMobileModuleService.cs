/*
 * Serves a restaurant mobile client over WCF web HTTP, forwarding each request to the restaurant
 * mobile application service and returning its result. Parameters arrive as strings, including
 * page numbers, sizes and company ids, and are passed on unparsed. Most operations take the
 * company id from the caller rather than from the injected identity. Results come back as
 * ResultadoDto, ApiData wrappers, plain values or image streams, and only the e-mail and
 * password-counter operations use the injected identity.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    /// <summary>
    /// Unlike the other module services, this one carries WebHttpAttribute and no Protected
    /// attribute, and none of its operations has a Permissao demand.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttpAttribute]
    public class RestauranteMobileModuleService : IRestauranteMobileModuleService, IMobileModuleService
    {
        private readonly IRestauranteMobileAppService _restauranteMobileAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public RestauranteMobileModuleService(IRestauranteMobileAppService restauranteMobileAppService, IUsuarioIdentity usuarioIdentity)
        {
            _restauranteMobileAppService = restauranteMobileAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// pagina and tamanho are passed on exactly as received, with no conversion here.
        /// </summary>
        public async Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho)
        {
            return await _restauranteMobileAppService.ObterUsuarios(pagina, tamanho);
        }

        public async Task<ResultadoDto> ObterCardapios(string idEmpresa)
        {
            return await _restauranteMobileAppService.ObterCardapios(idEmpresa);
        }

        public async Task<ResultadoDto> ObterItensMapaMesas(string idEmpresa)
        {
            return await _restauranteMobileAppService.ObterItensMapaMesas(idEmpresa);
        }

        public async Task<ResultadoDto> ObterMesaConta(string numero, string idEmpresa, string isAutoatendimento)
        {
            return await _restauranteMobileAppService.ObterMesaConta(numero, idEmpresa, isAutoatendimento);
        }

        /// <summary>
        /// The user name comes from the request parameter, not from the injected identity, and
        /// itens is forwarded as the raw string.
        /// </summary>
        public async Task<ResultadoDto> Salvar(string itens, string idEmpresa, string nomeUsuario)
        {
            return await _restauranteMobileAppService.Salvar(itens, idEmpresa, nomeUsuario);
        }

        public async Task<ResultadoDto> ObterConferenciaMesaConta(string mesaConta, string idEmpresa)
        {
            return await _restauranteMobileAppService.ObterConferenciaMesaConta(mesaConta, idEmpresa);
        }

        public async Task<ResultadoDto> ObterVendedores(string pagina, string tamanho)
        {
            return await _restauranteMobileAppService.ObterVendedores(pagina, tamanho);
        }

        /// <summary>
        /// Returns the app service's release code synchronously, as a plain int.
        /// </summary>
        public int ObterCodigoRelease()
        {
            return (_restauranteMobileAppService.ObterCodigoRelease());
        }

        public async Task<ResultadoDto> ObterProdutosEmpresa(string pagina, string tamanho, string empresaReferencia)
        {
            return await _restauranteMobileAppService.ObterProdutosEmpresa(pagina, tamanho, empresaReferencia);
        }

        public async Task<ApiData<Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao>> emitirDocumentoFiscal(string order, string idEmpresa, string numeroCaixa, string larguraImpressora)
        {
            // Arguments are not forwarded in the order received: numeroCaixa is passed before
            // idEmpresa. Keep the positions aligned with the app-service signature when editing.
            return await _restauranteMobileAppService.EmitirDocumentoFiscal(order, numeroCaixa, idEmpresa, larguraImpressora);
        }

        public async Task<ApiData<bool>> enviarEmail(string envioEmail, string idEmpresa)
        {
            // The injected identity is passed along with the request's company id, so the app
            // service has the current user's context.
            return await _restauranteMobileAppService.EnviarEmail(envioEmail, idEmpresa, _usuarioIdentity);
        }

        public async Task<ApiData<Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao>> ObterDadosImpressaoConferenciaMesaConta(string mesaConta, string idEmpresa, string larguraImpressora)
        {
            return await _restauranteMobileAppService.ObterDadosImpressaoConferenciaMesaConta(mesaConta, idEmpresa, larguraImpressora);
        }

        public async Task<ApiData<System.Collections.Generic.IEnumerable<Application.Main.Dto.Cadastros.Mobile.ItemMesaContaMobileDto>>> ObterItensConferenciaMesaConta(string mesaConta, string idEmpresa)
        {
            return await _restauranteMobileAppService.ObterItensConferenciaMesaConta(mesaConta, idEmpresa);
        }

        public ApiData<int> ObterContadorSenha(string idEmpresa)
        {
            // The idEmpresa parameter is not forwarded; the counter is read using the injected
            // identity instead.
            return _restauranteMobileAppService.ObterContadorSenha(_usuarioIdentity);
        }

        public ApiData<long> ObterSequenciaTotemAutoatendimento(string idEmpresa)
        {
            // Both sequence lookups are synchronous and are keyed only by the company id string
            // from the request.
            return _restauranteMobileAppService.ObterSequenciaTotemAutoatendimento(idEmpresa);
        }

        public ApiData<long> ObterSequenciaPedirMenu(string idEmpresa)
        {
            return _restauranteMobileAppService.ObterSequenciaPedirMenu(idEmpresa);
        }

        public System.IO.Stream ObterImagemRenderizada(string cardapioReferencia)
        {
            // Returns the rendered image as a stream for the web response. The three image
            // operations differ only in which reference they pass.
            return _restauranteMobileAppService.ObterImagemRenderizada(cardapioReferencia);
        }

        public System.IO.Stream ObterImagemRenderizadaMenu(string menuReferencia)
        {
            return _restauranteMobileAppService.ObterImagemRenderizadaMenu(menuReferencia);
        }

        public System.IO.Stream ObterImagemRenderizadaGrupoMenu(string grupoMenuReferencia)
        {
            return _restauranteMobileAppService.ObterImagemRenderizadaGrupoMenu(grupoMenuReferencia);
        }

        public ResultadoDto ObterDepartamentos()
        {
            return _restauranteMobileAppService.ObterDepartamentos();
        }
    }
}
