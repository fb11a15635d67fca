/*
 * Disposable client contract for a marketplace API. It covers authorisation and token checks,
 * category attributes, size tables and brands, image and video upload, and carriers. It also
 * handles listing creation, update, price, stock, activation and deletion, variations, paged
 * detailed orders, per-order financial detail, cancellation, shipping labels and XML submission.
 * Nearly every operation returns a Task. PossuiToken, IsTokenValido, ObterAssinatura and
 * ObterShopId are synchronous. ObterAssinatura maps a base string to a signature string.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Anuncios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Atributos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Marcas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Logistica;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.TabelasMedidas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Variacoes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IShopeeApiService : IDisposable
    {
        Task AutorizarAsync();
        Task UnautorizarAsync();
        /// <summary>
        /// AutenticarAsync needs both the code and the shop id, whereas AutorizarAsync and
        /// RevalidarAsync take nothing.
        /// </summary>
        Task AutenticarAsync(string code, string shopId);
        Task RevalidarAsync();
        Task<bool> ValidarAutenticacaoAsync();
        Task<UserResponse> ObterLojaAsync();
        Task AtualizarCategoriasAsync();
        Task<Attributes> ObterAtributosCategoriaAsync(string category);
        Task<TabelaMedidasCategoria> ObterTabelaMedidasCategoriaAsync(string category);
        Task<ListBrands> ObterMarcasAsync(string category);
        Task<ListBrands> ObterMarcaAsync(string category, int marca);
        Task<String> CarregarImagemAsync(String caminho);
        Task<VideoCreationResponse> ProcessarVideoAsync(string caminho);
        Task<Logistics> ObterTransportadorasAsync();
        Task<AnuncioCreationResponse> EnviarAnuncioShopeeAsync(Anuncio body);
        Task<AnuncioCreationResponse> AtualizarAnuncioShopeeAsync(Anuncio body);
        Task<Anuncio> ConsultarAnuncioShopeeAsync(long anuncio_id);
        Task AtualizarPrecoAnuncioShopeeAsync(long anuncio_id, decimal preco);
        Task AtualizarEstoqueAnuncioShopeeAsync(long anuncio_id, int estoque);
        /// <summary>
        /// The grade overloads take tuples that pair each price or stock value (Item1) with a long
        /// (Item2). One call can therefore carry several entries for the same anuncio_id.
        /// </summary>
        Task AtualizarPrecoAnuncioGradeShopeeAsync(long anuncio_id, IEnumerable<Tuple<decimal, long>> precos);
        Task AtualizarEstoqueAnuncioGradeShopeeAsync(long anuncio_id, IEnumerable<Tuple<int, long>> estoques);
        Task AtivarAnuncioShopeeAsync(long anuncio_id);
        Task DesativarAnuncioShopeeAsync(long anuncio_id);
        Task DeletarAnuncioShopeeAsync(long anuncio_id);
        Task<ListaVariacoes> ObterVariacoesAsync(long anuncio_id);
        Task<ListaVariacoes> CriarVariacoesAsync(CriarVariacoes body);
        /// <summary>
        /// paginaAnterior defaults to null, so the first call needs no argument. Later calls can
        /// pass a previously returned PaginaPedidos.
        /// </summary>
        Task<PaginaPedidos> ObterPedidosDetalhadosAsync(PaginaPedidos paginaAnterior = null);
        Task<EscrowDetail> ObterDetalheFinanceiroPedidoAsync(String order_sn);
        /// <summary>
        /// item_list is a concrete List&lt;OrderItem&gt;, not an IEnumerable, so callers must
        /// materialise the items before calling.
        /// </summary>
        Task CancelarPedidoShopeeAsync(String order_sn, String cancel_reason, List<OrderItem> item_list);
        Task<ShippingDocumentParametersResponse> ConsultarParametrosDocumentoEtiquetaPedidoShopeeAsync(String order_sn, String package_number);
        Task<string> CriarEtiquetaPedidoShopeeAsync(String order_sn, String package_number, String shipping_document_type);
        /// <summary>
        /// Takes the same order, package and document-type arguments as
        /// CriarEtiquetaPedidoShopeeAsync. organizarEnvio is optional and defaults to true.
        /// </summary>
        Task<string> ConsultarEtiquetaPedidoShopeeAsync(String order_sn, String package_number, String shipping_document_type, bool organizarEnvio = true);
        Task EnviarXmlAsync(string order_sn, string conteudo);
        /// <summary>
        /// PossuiToken and IsTokenValido are methods here, while IMercadoLivreApiService exposes
        /// the same names as properties.
        /// </summary>
        Boolean PossuiToken();
        Boolean IsTokenValido();
        String ObterAssinatura(String baseString);
        String ObterShopId();
    }
}
