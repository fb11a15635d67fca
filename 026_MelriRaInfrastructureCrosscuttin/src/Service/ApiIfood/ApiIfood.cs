using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Service.IFood.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood
{
    /// <summary>
    /// Client of the marketplace (iFood) API. Each request object names its path and carries its
    /// body; this class sends it to the address of the setting "ApiIfood.Endereco" with the
    /// merchant's access token, renewing the token with the refresh token when it has expired and
    /// telling the owner through TokenAtualizadoEvent, and turns an error answer into
    /// <see cref="ApiException"/> (409 into <see cref="ExceptionIfoodConflict"/>, 429 into
    /// <see cref="ExceptionIfoodTooManyRequests"/>).
    /// </summary>
    public class ApiIfood : IDisposable
    {
        public const string ChaveEndereco = "ApiIfood.Endereco";

        private readonly ClienteApiJson _cliente;
        private Credentials _credentials;

        public ApiIfood(IWebProxy proxy) : this(null, proxy)
        {
        }

        public ApiIfood(Credentials credentials, IWebProxy proxy)
        {
            _credentials = credentials;
            _cliente = new ClienteApiJson(ChaveEndereco, proxy) { CriarExcecao = CriarExcecao };
            Menu = new ApiIfoodMenu(this);
            Catalogo = new ApiIfoodCatalogo(this);
            Produto = new ApiIfoodProduto(this);
            Categoria = new ApiIfoodCategoria(this);
        }

        /// <summary>
        /// Raised after the access token was renewed, with the new credentials, so the owner can
        /// store them.
        /// </summary>
        public event EventHandler<Credentials> TokenAtualizadoEvent;

        public Credentials Credentials => _credentials;

        public ApiIfoodMenu Menu { get; }

        public ApiIfoodCatalogo Catalogo { get; }

        public ApiIfoodProduto Produto { get; }

        public ApiIfoodCategoria Categoria { get; }

        /// <summary>
        /// Sends a GET; a server error (5xx) is tried again up to <paramref name="tentativas"/> times
        /// in all.
        /// </summary>
        public async Task<TResposta> GetAsync<TRequisicao, TResposta>(TRequisicao requisicao, int tentativas = 1) where TRequisicao : IIfoodEndpoint
        {
            for (var tentativa = 1; ; tentativa++)
            {
                try
                {
                    return await EnviarAsync<TResposta>(HttpMethod.Get, requisicao).ConfigureAwait(false);
                }
                catch (ApiException e) when ((int)e.StatusCode >= 500 && tentativa < tentativas)
                {
                }
            }
        }

        public Task<TResposta> PostAsync<TRequisicao, TResposta>(TRequisicao requisicao) where TRequisicao : IIfoodEndpoint
        {
            return EnviarAsync<TResposta>(HttpMethod.Post, requisicao);
        }

        /// <summary>
        /// Sends several requests of one kind in one POST: the body is the list of their bodies and
        /// the path is the first one's. Nothing is sent for an empty list.
        /// </summary>
        public Task<TResposta> PostAsync<TRequisicao, TResposta>(IEnumerable<TRequisicao> requisicoes) where TRequisicao : IIfoodEndpoint
        {
            return EnviarListaAsync<TRequisicao, TResposta>(HttpMethod.Post, requisicoes);
        }

        public Task<TResposta> PutAsync<TRequisicao, TResposta>(TRequisicao requisicao) where TRequisicao : IIfoodEndpoint
        {
            return EnviarAsync<TResposta>(HttpMethod.Put, requisicao);
        }

        public Task<TResposta> PatchAsync<TRequisicao, TResposta>(TRequisicao requisicao) where TRequisicao : IIfoodEndpoint
        {
            return EnviarAsync<TResposta>(ClienteApiJson.Patch, requisicao);
        }

        public Task<TResposta> PatchAsync<TRequisicao, TResposta>(IEnumerable<TRequisicao> requisicoes) where TRequisicao : IIfoodEndpoint
        {
            return EnviarListaAsync<TRequisicao, TResposta>(ClienteApiJson.Patch, requisicoes);
        }

        public Task Delete(IIfoodEndpoint requisicao)
        {
            return EnviarAsync<string>(HttpMethod.Delete, requisicao);
        }

        public Task Delete<TRequisicao>(TRequisicao requisicao) where TRequisicao : IIfoodEndpoint
        {
            return EnviarAsync<string>(HttpMethod.Delete, requisicao);
        }

        /// <summary>
        /// Every product of a merchant, read page by page (100 a page) until a page comes short.
        /// </summary>
        public async Task<Page<Product>> ListarTodosProdutos(string merchantId)
        {
            const int limite = 100;
            var todos = new Page<Product> { elements = new List<Product>() };

            for (var pagina = 1; ; pagina++)
            {
                var resposta = await GetAsync<ListProduct, Page<Product>>(ListProduct.Criar().ComMerchantId(merchantId).ComLimit(limite).ComPage(pagina)).ConfigureAwait(false);
                var produtos = resposta?.elements ?? new List<Product>();

                todos.elements.AddRange(produtos);

                if (produtos.Count < limite)
                    break;
            }

            todos.count = todos.elements.Count;
            return todos;
        }

        /// <summary>
        /// Creates a category in a catalog.
        /// </summary>
        public Task<Category> CreateCategory(Category category, string catalogId)
        {
            return EnviarCaminhoAsync<Category>(HttpMethod.Post, $"catalog/v1.0/catalogs/{catalogId}/categories", category);
        }

        /// <summary>
        /// The category of a catalog with the given external code, or null when there is none.
        /// </summary>
        public async Task<Category> RetrieveCategory(string catalogId, string externalCode)
        {
            var categorias = await EnviarCaminhoAsync<List<Category>>(HttpMethod.Get, $"catalog/v1.0/catalogs/{catalogId}/categories", null).ConfigureAwait(false);

            return categorias?.FirstOrDefault(c => c.externalCode == externalCode);
        }

        public Task<Product> UpdateProduct(Product product)
        {
            return EnviarCaminhoAsync<Product>(HttpMethod.Put, $"catalog/v1.0/products/{product.id}", product);
        }

        /// <summary>
        /// Replaces a category with the data of a creation request, by the category's id.
        /// </summary>
        public Task<Category> PutAsync(string categoryId, CreateCategory category)
        {
            return EnviarCaminhoAsync<Category>(HttpMethod.Put, $"{category.Endpoint}/{categoryId}", category);
        }

        public Task<Product> PostAsync(CreateProduct product)
        {
            return PostAsync<CreateProduct, Product>(product);
        }

        public Task<Category> PatchAsync(EditCategory category)
        {
            return PatchAsync<EditCategory, Category>(category);
        }

        /// <summary>
        /// Changes the price of an item from the current value to the new one; nothing is sent when
        /// they are equal.
        /// </summary>
        public Task AtualizarPreco(string merchantId, string itemId, decimal precoAtual, decimal precoNovo)
        {
            if (precoAtual == precoNovo)
                return Task.CompletedTask;

            var preco = UpdatePrice.Criar().ComMerchantId(merchantId).ComProductId(itemId).ComPrice(Price.Criar().ComValue(precoNovo).ComOriginalValue(precoNovo));

            return PatchAsync<UpdatePrice, ResponsePathProductPrice>(new[] { preco });
        }

        public Task AtualizarCategoria(string merchantId, string categoryId, EditCategory category)
        {
            category.merchantId = merchantId;
            category.categoryId = categoryId;

            return EnviarCaminhoAsync<string>(ClienteApiJson.Patch, $"catalog/v1.0/merchants/{merchantId}/categories/{categoryId}", category);
        }

        public Task AtualizarItem(string merchantId, Classes.V1_0.Items.EditItem item, string itemId)
        {
            return EnviarCaminhoAsync<string>(ClienteApiJson.Patch, $"catalog/v1.0/merchants/{merchantId}/items/{itemId}", item);
        }

        /// <summary>
        /// Changes the limits of an option group, keeping the times it is offered.
        /// </summary>
        public Task AtualizarGrupoOpcao(string merchantId, IEnumerable<Classes.V1_0.Shifts.Shift> shifts, Classes.V1_0.Options.EditOptionGroup grupo, string optionGroupId)
        {
            var corpo = new { grupo.id, grupo.min, grupo.max, shifts };

            return EnviarCaminhoAsync<string>(ClienteApiJson.Patch, $"catalog/v1.0/merchants/{merchantId}/optionGroups/{optionGroupId}", corpo);
        }

        public Task AtualizarOpcao(string merchantId, string optionGroupId, string optionId, Classes.V1_0.Options.EditOption opcao)
        {
            return EnviarCaminhoAsync<string>(ClienteApiJson.Patch, $"catalog/v1.0/merchants/{merchantId}/optionGroups/{optionGroupId}/options/{optionId}", opcao);
        }

        public Task CriarOpcao(string merchantId, string optionGroupId, Classes.V1_0.Options.CreateOption opcao)
        {
            opcao.merchantId = merchantId;
            opcao.optionGroupId = optionGroupId;

            return PostAsync<Classes.V1_0.Options.CreateOption, string>(opcao);
        }

        /// <summary>
        /// Sends a body to a path of the API and reads the answer.
        /// </summary>
        internal Task<TResposta> EnviarCaminhoAsync<TResposta>(HttpMethod metodo, string caminho, object corpo)
        {
            return EnviarAsync<TResposta>(metodo, caminho, corpo == null ? null : ClienteApiJson.ConteudoJson(corpo));
        }

        private async Task<TResposta> EnviarListaAsync<TRequisicao, TResposta>(HttpMethod metodo, IEnumerable<TRequisicao> requisicoes) where TRequisicao : IIfoodEndpoint
        {
            var lista = requisicoes.ToList();

            if (lista.Count == 0)
                return default(TResposta);

            var corpo = lista.Select(r => r is RequisicaoIfood requisicao ? requisicao.ObterCorpo() : r).ToList();

            return await EnviarAsync<TResposta>(metodo, lista[0].Endpoint, ClienteApiJson.ConteudoJson(corpo)).ConfigureAwait(false);
        }

        private Task<TResposta> EnviarAsync<TResposta>(HttpMethod metodo, IIfoodEndpoint requisicao)
        {
            HttpContent conteudo = null;

            if (metodo != HttpMethod.Get && metodo != HttpMethod.Delete)
            {
                var ifood = requisicao as RequisicaoIfood;
                var campos = ifood?.ObterCamposFormulario();

                conteudo = campos != null
                    ? new FormUrlEncodedContent(campos.Where(c => c.Value != null))
                    : ClienteApiJson.ConteudoJson(ifood != null ? ifood.ObterCorpo() : requisicao);
            }

            return EnviarAsync<TResposta>(metodo, requisicao.Endpoint, conteudo);
        }

        private async Task<TResposta> EnviarAsync<TResposta>(HttpMethod metodo, string caminho, HttpContent conteudo)
        {
            var token = await ObterTokenAsync().ConfigureAwait(false);
            var cabecalhos = token == null ? null : new Dictionary<string, string> { ["Authorization"] = "Bearer " + token };

            var texto = await _cliente.EnviarAsync(metodo, caminho, conteudo, cabecalhos).ConfigureAwait(false);

            return ClienteApiJson.Ler<TResposta>(texto);
        }

        private async Task<string> ObterTokenAsync()
        {
            if (_credentials == null || string.IsNullOrEmpty(_credentials.AccessToken))
                return null;

            if (_credentials.Expirado && !string.IsNullOrEmpty(_credentials.RefreshToken))
                await RenovarTokenAsync().ConfigureAwait(false);

            return _credentials.AccessToken;
        }

        /// <summary>
        /// Trades the refresh token for a new access token and hands the new credentials to the
        /// owner.
        /// </summary>
        public async Task RenovarTokenAsync()
        {
            var requisicao = CreateToken.Criar()
                .ComGrantType("refresh_token")
                .ComClientId(Constantes.GetClientId(_credentials.IsRestaurante))
                .ComClientSecret(string.IsNullOrEmpty(_credentials.ClientSecret) ? Constantes.GetClientSecret(_credentials.IsRestaurante) : _credentials.ClientSecret)
                .ComRefreshToken(_credentials.RefreshToken);

            var conteudo = new FormUrlEncodedContent(requisicao.ObterCamposFormulario().Where(c => c.Value != null));
            var texto = await _cliente.EnviarAsync(HttpMethod.Post, requisicao.Endpoint, conteudo).ConfigureAwait(false);
            var token = ClienteApiJson.Ler<Token>(texto);
            var agora = DateTime.Now;

            _credentials.AccessToken = token.accessToken;
            _credentials.TokenType = token.type;
            _credentials.RefreshToken = string.IsNullOrEmpty(token.refreshToken) ? _credentials.RefreshToken : token.refreshToken;
            _credentials.ExpiresIn = token.expiresIn.ToString();
            _credentials.TokenIssued = agora;
            _credentials.ExpirationTime = agora.AddSeconds(token.expiresIn);

            TokenAtualizadoEvent?.Invoke(this, _credentials);
        }

        private static Exception CriarExcecao(HttpResponseMessage resposta, string conteudo)
        {
            switch ((int)resposta.StatusCode)
            {
                case 409:
                    return new ExceptionIfoodConflict(conteudo);
                case 429:
                    RetryConditionHeaderValue retry = resposta.Headers.RetryAfter;
                    TimeSpan? espera = retry?.Delta ?? (retry?.Date - DateTimeOffset.Now);
                    return new ExceptionIfoodTooManyRequests(conteudo, espera);
                default:
                    return new ApiException(resposta.StatusCode, conteudo);
            }
        }

        public void Dispose()
        {
            _cliente.Dispose();
        }
    }
}
