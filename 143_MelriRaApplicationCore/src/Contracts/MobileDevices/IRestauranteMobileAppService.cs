/*
 * Declares the restaurant operations for mobile clients and extends IMobileAppService. Nine
 * members return ResultadoDto rather than ApiData. Page, size, self-service and printer-width
 * values arrive as strings, not numeric or boolean types. Tables and accounts are addressed by
 * number or mesaConta plus idEmpresa. Three members return bare Streams for rendered images.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IRestauranteMobileAppService: IMobileAppService
    {
        /// <summary>
        /// pagina and tamanho are strings here, whereas the paged product contract in
        /// IProdutoServicoMobileAppService uses short and int.
        /// </summary>
        Task<ResultadoDto> ObterProdutosEmpresa(string pagina, string tamanho, string empresaReferencia);
        Task<ResultadoDto> ObterCardapios(string idEmpresa);
        Task<ResultadoDto> ObterItensMapaMesas(string idEmpresa);
        Task<ResultadoDto> ObterMesaConta(string numero, string idEmpresa, string isAutoatendimento);
        /// <summary>
        /// The items arrive as one itens string and the user as a plain nomeUsuario, not an
        /// IUsuarioIdentity; Transferir uses the same shape.
        /// </summary>
        Task<ResultadoDto> Salvar(string itens, string idEmpresa, string nomeUsuario);
        Task<ResultadoDto> ObterConferenciaMesaConta(string mesaConta, string idEmpresa);
        Task<ApiData<Impressao>> EmitirDocumentoFiscal(string order, string numeroCaixa, string idEmpresa, string larguraImpressora);
        Task<ApiData<bool>> EnviarEmail(string envioEmail, string idEmpresa, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<Impressao>> ObterDadosImpressaoConferenciaMesaConta(string mesaConta, string idEmpresa, string larguraBobina);
        Task<ApiData<IEnumerable<ItemMesaContaMobileDto>>> ObterItensConferenciaMesaConta(string mesaConta, string idEmpresa);
        /// <summary>
        /// The only member keyed by IUsuarioIdentity alone, with no idEmpresa. It returns an int,
        /// while the two sequence members below return long.
        /// </summary>
        ApiData<int> ObterContadorSenha(IUsuarioIdentity usuarioIdentity);
        ApiData<long> ObterSequenciaTotemAutoatendimento(string idEmpresa);
        ApiData<long> ObterSequenciaPedirMenu(string idEmpresa);
        Stream ObterImagemRenderizada(string cardapioReferencia);
        Stream ObterImagemRenderizadaMenu(string menuReferencia);
        Stream ObterImagemRenderizadaGrupoMenu(string grupoMenuReferencia);
        /// <summary>
        /// Adds novoNumero and numeroMesa to the itens, idEmpresa and nomeUsuario arguments that
        /// Salvar takes.
        /// </summary>
        Task<ResultadoDto> Transferir(string itens, string novoNumero, string numeroMesa, string idEmpresa, string nomeUsuario);
        Task<ApiData<bool>> RegistrarEntregador(EntregadorDto entregador, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> RemoverEntregador(EntregadorDto entregador, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> RegistrarMesaContaCredito(MesaContaCreditoDto mesaContaCredito, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes numbers as a typed collection instead of a single string. EstornarMesaContaCredito
        /// likewise takes a collection of ids, but it is synchronous and returns
        /// ApiData&lt;bool&gt;.
        /// </summary>
        Task<ResultadoDto> ObterMesaContaCreditoNaoUtilizado(string idEmpresa, IEnumerable<string> numeros);
        ApiData<bool> EstornarMesaContaCredito(IEnumerable<string> ids);
    }
}
