/*
 * Adapts a ShopeeApi client to the application by holding the current TokenDto and passing its
 * access token and shop id to each API call. The constructor first reads the stored token from the
 * module service through IWService.Canal. Most API methods then check expiry with IsTokenValido
 * and call RevalidarAsync first when the token has lapsed. A refreshed token reaches this class
 * through TokenAtualizadoEvent, whose handler replaces _token and saves it through the module
 * service, so later calls read the new values. Category lists from the client are forwarded the
 * same way, and Dispose detaches both handlers.
 */
using System.Security.Authentication;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Distributed.Wcf.Main.Contracts.ShopeesModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Anuncios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Atributos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Categorias;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Logistica;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Marcas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.TabelasMedidas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Tokens;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Variacoes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Exceptions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Errors follow three patterns. Authentication, attribute, size table, brand, image, video,
    /// carrier and variation-creation calls show the exception and rethrow it. Price, stock, grade,
    /// status and delete calls show it and swallow it. The remaining listing, order, label and XML
    /// calls have no catch, so their failures reach the caller without being shown.
    /// </summary>
    public class ShopeeApiService : IShopeeApiService, IDisposable
    {
        #region Fields

        /// <summary>
        /// Channel to the remote module service, used to load and save the token and to read and
        /// update stored categories.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Client created and subscribed to in the constructor; its two events are how new tokens
        /// and category lists reach this class.
        /// </summary>
        private readonly ShopeeApi _apiShopee;
        /// <summary>
        /// Current token, replaced by the TokenAtualizadoEvent handler and set to null by
        /// LimparToken. Each API call reads TokenAcesso and ShopId from it at the moment of the
        /// call, after any refresh has been awaited.
        /// </summary>
        private TokenDto _token;
        private string _assinatura;

        #endregion

        public ShopeeApiService(IWService wService)
        {
            _service = wService;
            // The client is built with the proxy returned by DadosSistema.ObterProxy.
            _apiShopee = new ShopeeApi(DadosSistema.ObterProxy());
            // Handlers are attached before the token is loaded and detached again in Dispose.
            _apiShopee.TokenAtualizadoEvent += ApiOnTokenAtualizadoEvent;
            _apiShopee.CategoriasAtualizadasEvent += ApiOnCategoriasAtualizadasEvent;

            // Blocks until the module service returns the stored token. A TokenDtoNull instance
            // stored here is treated by PossuiToken as having no token.
            _token = _service.Canal<IShopeeModuleService, TokenDto>(service => service.ObterToken());
        }

        public string ObterAssinatura(string baseString)
        {
            // Delegates signing of baseString to the client and keeps the last result in
            // _assinatura before returning it.
            _assinatura = _apiShopee.ObterAssinatura(baseString);
            return _assinatura;
        }

        public string ObterShopId()
        {
            // Requires a loaded token: after LimparToken, _token is null and this member access
            // throws.
            return _token.ShopId;
        }

        public async Task AutorizarAsync()
        {
            // The method contains no await, so it runs synchronously and returns an already
            // completed task.
            _apiShopee.Autorizar();
        }

        public async Task UnautorizarAsync()
        {
            // The client is told first and then the local token is cleared. Afterwards PossuiToken
            // and IsTokenValido both return false until a new token arrives through the event.
            _apiShopee.Desautorizar();
            LimparToken();
        }

        public async Task AutenticarAsync(string code, string shopId)
        {
            try
            {
                await _apiShopee.Autenticar(code, shopId);
            }
            catch (Exception e)
            {
                // Shows the error to the user and then rethrows, so callers still observe the
                // failure.
                HelperException.ShowLastException(e);
                throw;
            }
        }

        public async Task RevalidarAsync()
        {
            try
            {
                // Uses the stored refresh token. The new token is not returned here; it is
                // delivered through TokenAtualizadoEvent.
                await _apiShopee.Revalidar(_token.TokenAtualizacao, _token.ShopId);
            }
            catch (Exception e)
            {
                // Authentication failures propagate to the caller. Any other error is shown and
                // swallowed, so the calling API method continues with whatever token is still in
                // _token.
                if (e.Is<AuthenticationException>())
                    throw;

                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Returns true without network access when the stored token is still valid. Returns false
        /// when there is no token or no refresh token. Otherwise it tries one refresh and reports
        /// whether the token is valid afterwards. For example, a token updated at 08:00 with
        /// ExpiraEm 14400 and checked at 13:00 has lapsed, so Revalidar runs; if the handler then
        /// stores a fresh token, the final check returns true.
        /// </summary>
        public async Task<bool> ValidarAutenticacaoAsync()
        {
            // caso não tenha salvo ainda
            if (!PossuiToken())
                return false;

            if (IsTokenValido())
            {
                return true;
            }
            else if (_token.TokenAtualizacao.IsNullOrEmpty())
            {
                return false;
            }

            try
            {
                // Here both ErroShopeeException and AuthenticationException turn into false
                // instead of surfacing. RevalidarAsync, by contrast, rethrows authentication
                // errors.
                await _apiShopee.Revalidar(_token.TokenAtualizacao, _token.ShopId);
            }
            catch (ErroShopeeException)
            {
                //codigo 403 caso esteja revalidando - evitar alert sair do programa
                return false;
            }
            catch (AuthenticationException)
            {
                //codigo 401 caso não esteja autenticado - evitar alert sair do programa
                return false;
            }

            // Re-checks the token instead of returning true, since the result depends on what the
            // event handler stored into _token.
            return IsTokenValido();
        }

        public async Task<UserResponse> ObterLojaAsync()
        {
            // The same guard used by most API methods: refresh first if expired, then read _token
            // after the await so the refreshed values are used.
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            return await _apiShopee.ObterLoja(_token.TokenAcesso, _token.ShopId);
        }

        public async Task AtualizarCategoriasAsync()
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            // The returned categories are not used here; the CategoriasAtualizadasEvent handler is
            // what forwards category lists to the module service.
            await _apiShopee.ObterCategorias(_token.TokenAcesso, _token.ShopId);
        }

        public Task<IEnumerable<CategoryDto>> ObterCategoriasAsync()
        {
            // Reads the categories already stored by the module service instead of calling the
            // Shopee API, so no token check or refresh happens.
            return _service.Canal<IShopeeModuleService, Task<IEnumerable<CategoryDto>>>(service => service.ObterCategorias());
        }

        public async Task<Attributes> ObterAtributosCategoriaAsync(string category)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                return await _apiShopee.ObterAtributosCategoria(_token.TokenAcesso, _token.ShopId, category);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                throw;
            }
        }

        public async Task<TabelaMedidasCategoria> ObterTabelaMedidasCategoriaAsync(string category)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                return await _apiShopee.ObterTabelaMedidasCategoria(_token.TokenAcesso, _token.ShopId, category);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                throw;
            }
        }

        /// <summary>
        /// Busca marca por id <paramref name="marca"/> dentro da categoria <paramref name="category"/>.
        /// </summary>
        public async Task<ListBrands> ObterMarcaAsync(string category, int marca)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                return await _apiShopee.ObterMarca(_token.TokenAcesso, _token.ShopId, category, marca);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                throw;
            }
        }

        /// <summary>
        /// Busca as marcas que podem ser usadas em determinada categoria <paramref name="category"/>.
        /// </summary>
        public async Task<ListBrands> ObterMarcasAsync(string category)
        {
            // The offset is fixed at 0, so every call requests brands starting from the first
            // entry.
            var offset = 0;
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                return await _apiShopee.ObterMarcas(_token.TokenAcesso, _token.ShopId, category, offset);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                throw;
            }
        }

        /// <summary>
        /// Faz o upload de <paramref name="caminho"/> na raiz da Shopee, retornando sua URI.
        /// </summary>
        /// <param name="caminho">caminho completo da imagem</param>
        /// <returns></returns>
        public async Task<string> CarregarImagemAsync(string caminho)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                // Only the path is passed; this client call takes no token or shop id, although an
                // expired token is still refreshed first.
                return await _apiShopee.CarregarImagem(caminho);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                throw;
            }
        }

        /// <summary>
        /// Processa o vídeo em <paramref name="caminho"/> e retorna sua URI.
        /// </summary>
        /// <param name="caminho">caminho completo do vídeo</param>
        /// <returns></returns>
        public async Task<VideoCreationResponse> ProcessarVideoAsync(string caminho)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                return await _apiShopee.ProcessarVideo(_token.TokenAcesso, _token.ShopId, caminho);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                throw;
            }
        }

        public async Task<Logistics> ObterTransportadorasAsync()
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                return await _apiShopee.ObterTransportadoras(_token.TokenAcesso, _token.ShopId);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                throw;
            }
        }

        public async Task<AnuncioCreationResponse> EnviarAnuncioShopeeAsync(Anuncio body)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            // No catch here: errors reach the caller without being shown to the user.
            return await _apiShopee.EnviarAnuncioShopee(_token.TokenAcesso, _token.ShopId, body);
        }

        public async Task<AnuncioCreationResponse> AtualizarAnuncioShopeeAsync(Anuncio body)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            return await _apiShopee.AtualizarAnuncioShopee(_token.TokenAcesso, _token.ShopId, body);
        }

        public async Task<Anuncio> ConsultarAnuncioShopeeAsync(long anuncio_id)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            return await _apiShopee.ConsultarAnuncioShopee(_token.TokenAcesso, _token.ShopId, anuncio_id);
        }

        /// <summary>
        /// Atualiza o preço do anúncio identificado por <paramref name="anuncio_id"/>.
        /// Falha quando o anúncio possui variações.
        /// </summary>
        public async Task AtualizarPrecoAnuncioShopeeAsync(long anuncio_id, decimal preco)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                await _apiShopee.AtualizarPrecoAnuncioShopee(_token.TokenAcesso, _token.ShopId, anuncio_id, preco);
            }
            catch (Exception e)
            {
                // The error is shown but not rethrown, so the returned task completes normally
                // even when the update failed. The stock, grade, status and delete methods below
                // behave the same way.
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Atualiza o estoque do anúncio identificado por <paramref name="anuncio_id"/>.
        /// Falha quando o anúncio possui variações.
        /// </summary>
        public async Task AtualizarEstoqueAnuncioShopeeAsync(long anuncio_id, int estoque)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                await _apiShopee.AtualizarEstoqueAnuncioShopee(_token.TokenAcesso, _token.ShopId, anuncio_id, estoque);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Atualiza o preço das variações do anúncio identificado por <paramref name="anuncio_id"/>.
        /// Falha caso o anúncio não possua variações.
        /// </summary>
        public async Task AtualizarPrecoAnuncioGradeShopeeAsync(long anuncio_id, IEnumerable<Tuple<decimal, long>> precos)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                // Each tuple pairs a price with a long value, and the sequence is passed unchanged
                // to the client.
                await _apiShopee.AtualizarPrecoAnuncioGradeShopee(_token.TokenAcesso, _token.ShopId, anuncio_id,
                    precos);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Atualiza o estoque das variações do anúncio identificado por <paramref name="anuncio_id"/>.
        /// Falha caso o anúncio não possua variações.
        /// </summary>
        public async Task AtualizarEstoqueAnuncioGradeShopeeAsync(long anuncio_id, IEnumerable<Tuple<int, long>> estoques)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                // Each tuple pairs a stock quantity with a long value, and the sequence is passed
                // unchanged to the client.
                await _apiShopee.AtualizarEstoqueAnuncioGradeShopee(_token.TokenAcesso, _token.ShopId, anuncio_id,
                    estoques);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Ativa o anúncio identificado por <paramref name="anuncio_id"/>.
        /// </summary>
        public async Task AtivarAnuncioShopeeAsync(long anuncio_id)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                // Activation passes false as the last argument to AtualizarStatusAnuncioShopee,
                // while DesativarAnuncioShopeeAsync passes true.
                await _apiShopee.AtualizarStatusAnuncioShopee(_token.TokenAcesso, _token.ShopId, anuncio_id, false);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Desativa o anúncio identificado por <paramref name="anuncio_id"/>.
        /// </summary>
        public async Task DesativarAnuncioShopeeAsync(long anuncio_id)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                // Deactivation passes true to the same client method that activation calls with
                // false.
                await _apiShopee.AtualizarStatusAnuncioShopee(_token.TokenAcesso, _token.ShopId, anuncio_id, true);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }

        }

        /// <summary>
        /// Deleta o anúncio identificado por <paramref name="anuncio_id"/>.
        /// </summary>
        public async Task DeletarAnuncioShopeeAsync(long anuncio_id)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                await _apiShopee.DeletarAnuncioShopee(_token.TokenAcesso, _token.ShopId, anuncio_id);

            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        public async Task<ListaVariacoes> ObterVariacoesAsync(long anuncio_id)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }

            // No catch: failures reach the caller without being shown.
            return await _apiShopee.ObterVariacoes(_token.TokenAcesso, _token.ShopId, anuncio_id);
        }

        public async Task<ListaVariacoes> CriarVariacoesAsync(CriarVariacoes body)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            try
            {
                // Variation creation shows and rethrows its errors, unlike the price and stock
                // updates, which swallow them.
                return await _apiShopee.CriarVariacoes(_token.TokenAcesso, _token.ShopId, body);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                throw;
            }
        }

        public async Task<PaginaPedidos> ObterPedidosDetalhadosAsync(PaginaPedidos paginaAnterior = null)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            // paginaAnterior defaults to null and is passed on to the client exactly as given.
            return await _apiShopee.ObterPedidosDetalhados(_token.TokenAcesso, _token.ShopId, paginaAnterior);
        }

        public async Task<EscrowDetail> ObterDetalheFinanceiroPedidoAsync(string order_sn)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            return await _apiShopee.ObterDetalheFinanceiroPedido(_token.TokenAcesso, _token.ShopId, order_sn);
        }

        public async Task CancelarPedidoShopeeAsync(string order_sn, string cancel_reason, List<OrderItem> item_list)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            // The item list and cancel reason are forwarded unchanged; errors are not caught here.
            await _apiShopee.CancelarPedido(_token.TokenAcesso, _token.ShopId, order_sn, cancel_reason, item_list);
        }

        /// <summary>
        /// Verifica os parâmetros para a etiqueta do pedido.
        /// </summary>
        public async Task<ShippingDocumentParametersResponse> ConsultarParametrosDocumentoEtiquetaPedidoShopeeAsync(string order_sn, string package_number)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            return await _apiShopee.ConsultarParametrosDocumentoEtiquetaPedido(_token.TokenAcesso, _token.ShopId, order_sn, package_number);
        }

        /// <summary>
        /// Processa e consulta a etiqueta do pedido.
        /// </summary>
        public async Task<string> ConsultarEtiquetaPedidoShopeeAsync(string order_sn,
            string package_number, string shipping_document_type, bool organizarEnvio = true)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            // organizarEnvio defaults to true and is forwarded to the client along with the
            // document type.
            return await _apiShopee.ConsultarEtiquetaPedido(_token.TokenAcesso, _token.ShopId, order_sn, package_number,
                shipping_document_type, organizarEnvio);
        }

        /// <summary>
        /// Cria a etiqueta do pedido.
        /// </summary>
        public async Task<string> CriarEtiquetaPedidoShopeeAsync(string order_sn, string package_number, string shipping_document_type)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            // Always passes true as the last argument, whereas ConsultarEtiquetaPedidoShopeeAsync
            // lets the caller choose that value through organizarEnvio.
            return await _apiShopee.CriarEtiquetaPedido(_token.TokenAcesso, _token.ShopId, order_sn, package_number, shipping_document_type, true);
        }

        /// <summary>
        /// Envia a NFE do pedido para Shopee.
        /// </summary>
        public async Task EnviarXmlAsync(string order_sn, string conteudo)
        {
            if (!IsTokenValido())
            {
                await RevalidarAsync();
            }
            // The XML content is sent as given for the order identified by order_sn.
            await _apiShopee.EnviarXml(_token.TokenAcesso, _token.ShopId, order_sn, conteudo);
        }

        public bool IsTokenValido()
        {
            // The token is valid while local time is before DataAtualizacao plus ExpiraEm seconds.
            // For example, a token updated at 10:00:00 with ExpiraEm 14400 stays valid until
            // 14:00:00; at exactly 14:00:00 the comparison is false.
            if (!_token.IsNull())
                return DateTime.Now < _token.DataAtualizacao.AddSeconds(_token.ExpiraEm);
            // A null token, as left by LimparToken, counts as expired.
            return false;
        }

        public bool PossuiToken()
        {
            // Unlike IsTokenValido, this also rejects a TokenDtoNull instance, which is why
            // ValidarAutenticacaoAsync calls it first.
            return !_token.Is<TokenDtoNull>() && !_token.IsNull();
        }

        public void LimparToken()
        {
            _token = null;
        }

        #region Private Methods

        /// <summary>
        /// The token is assigned before the first await, so _token already holds the new access
        /// token when the event invocation returns to the client. The later assignment then
        /// replaces it with the TokenDto that the module service returns after saving.
        /// </summary>
        private async void ApiOnTokenAtualizadoEvent(object sender, Token token)
        {
            _token = TokenShopeeService.CriarTokenDto(token);

            // CriarTokenDto is called again to build the DTO that gets saved. Because the handler
            // is async void, the event raiser does not wait for the save to finish.
            _token =
                await _service.Canal<IShopeeModuleService, Task<TokenDto>>(service =>
                        service.SalvarToken(TokenShopeeService.CriarTokenDto(token)));
        }

        private async void ApiOnCategoriasAtualizadasEvent(object sender, IEnumerable<Category> listaCategorias)
        {
            // Projects the client's Category list into DTOs and hands them to the module service;
            // the raiser does not wait for this call to finish either.
            await _service.Canal<IShopeeModuleService, Task>(service =>
                service.AtualizarCategorias(
                    CategoryShopeeService.ProjectedAsCollectionDto(listaCategorias)));
        }
        #endregion

        public void Dispose()
        {
            // Undoes the two subscriptions made in the constructor, so later client events no
            // longer update _token or the stored categories.
            _apiShopee.TokenAtualizadoEvent -= ApiOnTokenAtualizadoEvent;
            _apiShopee.CategoriasAtualizadasEvent -= ApiOnCategoriasAtualizadasEvent;
        }
    }
}
