/*
 * Tests for the ApiIfood HTTP client, each run against a ServidorApiLocal that stands in for the
 * remote API and records what the client sent. Every test builds the server first, because the
 * server publishes its address under ApiIfood.ChaveEndereco and the client built after it reads
 * that address. Each test then makes one or more calls and checks the recorded method, path,
 * headers and body along with the parsed result. The tests cover token refresh, batch posting, the
 * mapping of error statuses to exceptions and paged listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Events;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Statuses;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Exceptions;
using Newtonsoft.Json.Linq;
using Xunit;
using Resposta = Suite.Tests.Crosscutting.ServidorApiLocal.Resposta;

namespace Suite.Tests.Crosscutting
{
    /// <summary>
    /// Every ServidorApiLocal writes the same process-wide environment variable, and xUnit does not
    /// run tests of one collection in parallel, so two servers never contend for that address here.
    /// </summary>
    [Collection("ApiIfood")]
    public class ApiIfoodTests
    {
        /// <summary>
        /// The token expires an hour from now, so the client sends it as it is; the refresh test
        /// below shows that an expired token causes an extra token request first.
        /// </summary>
        private static Credentials Validas() => Credentials.Criar().ComAccessToken("token-1").ComExpirationTime(DateTime.Now.AddHours(1));

        [Fact]
        public async Task Pedido_lido_com_o_token_do_lojista()
        {
            // In the fixture, the item total of 23 is 2 × 10.5 plus the 2 of the Bacon option, and
            // the order amount of 28 is the 23 subtotal plus the 5 delivery fee.
            const string json = @"{""id"":""abc"",""displayId"":""4321"",""orderType"":""DELIVERY"",""createdAt"":""2024-05-01T12:00:00"",
                ""customer"":{""name"":""Ana"",""phone"":{""number"":""0800"",""localizer"":""77""},""ordersCountOnMerchant"":3},
                ""items"":[{""index"":1,""name"":""X-Burguer"",""externalCode"":""e1"",""quantity"":2,""unitPrice"":10.5,""totalPrice"":23,""options"":[{""name"":""Bacon"",""quantity"":1,""price"":2}]}],
                ""total"":{""subTotal"":23,""deliveryFee"":5,""orderAmount"":28},
                ""payments"":{""prepaid"":28,""methods"":[{""value"":28,""method"":""CREDIT"",""card"":{""brand"":""VISA""}}]},
                ""delivery"":{""deliveredBy"":""MERCHANT"",""deliveryAddress"":{""city"":""Campinas""}}}";
            // The handler answers every request with the same order JSON, whatever the path.
            using (var servidor = new ServidorApiLocal(ApiIfood.ChaveEndereco, r => Resposta.Json(json)))
            using (var api = new ApiIfood(Validas(), null))
            {
                var pedido = await api.GetAsync<GetOrder, Order>(GetOrder.Criar().ComId("abc"));

                // Single() fails if any other request was made, such as a token call, so this also
                // shows that a valid token is used without a refresh.
                var requisicao = servidor.Recebidas.Single();
                Assert.Equal("GET", requisicao.Metodo);
                Assert.Equal("/order/v1.0/orders/abc", requisicao.Caminho);
                Assert.Equal("Bearer token-1", requisicao.Cabecalhos["Authorization"]);
                Assert.Equal("4321", pedido.displayId);
                Assert.Equal(2m, pedido.items[0].options[0].price);
                Assert.Equal(28m, pedido.total.orderAmount);
                // The raw codes CREDIT and MERCHANT come back as display text, and the phone's
                // ToString joins the number and the localizer as "0800 ID: 77".
                Assert.Equal("Cartão de Crédito", pedido.payments.methods[0].ObterEspecie());
                Assert.Equal("Estabelecimento", pedido.delivery.ObterResponsavelEntrega());
                Assert.Equal("0800 ID: 77", pedido.customer.phone.ToString());
            }
        }

        [Fact]
        public async Task Pedido_de_cancelamento_leva_o_id_no_caminho_e_o_motivo_no_corpo()
        {
            // The 202 reply has no body, and the call's result is never read, so the call has to
            // complete on an empty response.
            using (var servidor = new ServidorApiLocal(ApiIfood.ChaveEndereco, r => new Resposta { Status = 202 }))
            using (var api = new ApiIfood(Validas(), null))
            {
                await api.PostAsync<CreateOrderCancelRequest, Order>(CreateOrderCancelRequest.Criar().ComId("p9").ComReason("Sem entregador").ComCancellationCode("501"));

                var requisicao = servidor.Recebidas.Single();
                Assert.Equal("POST", requisicao.Metodo);
                Assert.Equal("/order/v1.0/orders/p9/requestCancellation", requisicao.Caminho);
                // DeepEquals must match exactly, so the body has only these two fields: the id
                // appears in the path and never in the JSON.
                Assert.True(JToken.DeepEquals(JObject.Parse(@"{""reason"":""Sem entregador"",""cancellationCode"":""501""}"), JObject.Parse(requisicao.Corpo)));
            }
        }

        [Fact]
        public async Task Eventos_confirmados_numa_so_requisicao_e_lista_vazia_nao_envia()
        {
            using (var servidor = new ServidorApiLocal(ApiIfood.ChaveEndereco, r => new Resposta { Status = 202 }))
            using (var api = new ApiIfood(Validas(), null))
            {
                // A sequence of acknowledgments goes out as one JSON array in a single POST, not
                // as one request per event.
                await api.PostAsync<CreateAcknowledgment, CreateAcknowledgment>(new[] { "e1", "e2" }.Select(id => CreateAcknowledgment.Criar().Comid(id)));
                // An empty sequence sends no request at all, and Single() on the next line proves
                // it: only the first call reached the server.
                await api.PostAsync<CreateAcknowledgment, CreateAcknowledgment>(Enumerable.Empty<CreateAcknowledgment>());

                var requisicao = servidor.Recebidas.Single();
                Assert.Equal("/order/v1.0/events/acknowledgment", requisicao.Caminho);
                Assert.True(JToken.DeepEquals(JArray.Parse(@"[{""id"":""e1""},{""id"":""e2""}]"), JArray.Parse(requisicao.Corpo)));
            }
        }

        [Fact]
        public async Task Token_vencido_renovado_pelo_refresh_token_antes_da_chamada()
        {
            // With ComIsRestaurante(true) the client reads the ".Restaurante" variants of these
            // variables, which is why "clientId=cliente" shows up in the token request body.
            Environment.SetEnvironmentVariable("ApiIfood.ClientId.Restaurante", "cliente");
            Environment.SetEnvironmentVariable("ApiIfood.ClientSecret.Restaurante", "segredo");
            // The expiration time is a minute in the past, so the token counts as expired before
            // the first call.
            var credenciais = Credentials.Criar().ComAccessToken("velho").ComRefreshToken("r1").ComIsRestaurante(true).ComExpirationTime(DateTime.Now.AddMinutes(-1));
            Credentials renovadas = null;
            // The handler routes by path: the token endpoint gets new credentials and every other
            // call gets the status list.
            using (var servidor = new ServidorApiLocal(ApiIfood.ChaveEndereco, r => r.Caminho.Contains("oauth/token")
                       ? Resposta.Json(@"{""accessToken"":""novo"",""refreshToken"":""r2"",""type"":""bearer"",""expiresIn"":3600}")
                       : Resposta.Json(@"[{""state"":""OK"",""available"":true}]")))
            using (var api = new ApiIfood(credenciais, null))
            {
                // The event passes the renewed credentials to the caller, which is how the new
                // refresh token can be saved.
                api.TokenAtualizadoEvent += (s, c) => renovadas = c;

                var status = await api.GetAsync<ListStatuses, List<Status>>(ListStatuses.Criar().ComMerchantId("m1"));

                var requisicoes = servidor.Recebidas.ToList();
                // The token request must be the first one, sent as a form and not as JSON, with
                // the grant type, the old refresh token and the client id as fields.
                Assert.Equal("/authentication/v1.0/oauth/token", requisicoes[0].Caminho);
                Assert.StartsWith("application/x-www-form-urlencoded", requisicoes[0].TipoConteudo);
                Assert.Contains("grantType=refresh_token", requisicoes[0].Corpo);
                Assert.Contains("refreshToken=r1", requisicoes[0].Corpo);
                Assert.Contains("clientId=cliente", requisicoes[0].Corpo);
                // The status call that follows already carries the new access token.
                Assert.Equal("Bearer novo", requisicoes[1].Cabecalhos["Authorization"]);
                Assert.True(status.Single().available);
                Assert.Equal("r2", renovadas.refresh_token);
                // An expiresIn of 3600 seconds becomes an expiration time about an hour from now,
                // and the one-minute margin on each side absorbs the time the test takes.
                Assert.InRange(renovadas.ExpirationTime, DateTime.Now.AddMinutes(59), DateTime.Now.AddMinutes(61));
            }
        }

        [Fact]
        public async Task Respostas_de_erro_viram_as_excecoes_do_cliente()
        {
            // Each request dequeues the next reply in order: 409 for the POST, 429 for the PATCH,
            // then 503 twice for the GET.
            var status = new Queue<Resposta>(new[]
            {
                new Resposta { Status = 409, Corpo = "nome em uso" },
                new Resposta { Status = 429, Cabecalhos = { ["Retry-After"] = "120" } },
                new Resposta { Status = 503 },
                new Resposta { Status = 503 }
            });
            using (var servidor = new ServidorApiLocal(ApiIfood.ChaveEndereco, r => status.Dequeue()))
            using (var api = new ApiIfood(Validas(), null))
            {
                var conflito = await Assert.ThrowsAsync<ExceptionIfoodConflict>(() => api.PostAsync<CreateCategory, Category>(CreateCategory.Criar().ComMerchantId("m").ComCatalogId("c")));
                // The 409 body text ends up in the exception message.
                Assert.Contains("nome em uso", conflito.Message);
                var volume = await Assert.ThrowsAsync<ExceptionIfoodTooManyRequests>(() => api.PatchAsync<EditItemApi, ItemApi[]>(EditItemApi.Atualizar().ParaMerchant("m")));
                // A Retry-After header of "120" comes back as a TimeSpan of 120 seconds.
                Assert.Equal(TimeSpan.FromSeconds(120), volume.RetryAfter);
                // With 2 as its last argument, the GET is sent twice. Both 503 replies are used up
                // and the status still surfaces as an ApiException.
                var indisponivel = await Assert.ThrowsAsync<ApiException>(() => api.GetAsync<GetOrder, Order>(GetOrder.Criar().ComId("x"), 2));
                Assert.Equal(HttpStatusCode.ServiceUnavailable, indisponivel.StatusCode);
                // Four requests in all: one POST, one PATCH and two attempts of the GET.
                Assert.Equal(4, servidor.Recebidas.Count);
            }
        }

        [Fact]
        public async Task Todos_os_produtos_lidos_pagina_a_pagina_ate_uma_pagina_incompleta()
        {
            // Pagina builds a page of `quantidade` elements with ids p{inicio} onwards. For
            // example, Pagina(100, 0) gives p0 to p99 and Pagina(1, 100) gives only p100.
            string Pagina(int quantidade, int inicio) => "{\"elements\":[" + string.Join(",", Enumerable.Range(inicio, quantidade).Select(i => $"{{\"id\":\"p{i}\"}}")) + "]}";
            // Page 1 comes back full with 100 elements and any other page holds one, so the
            // listing has to stop after page 2.
            using (var servidor = new ServidorApiLocal(ApiIfood.ChaveEndereco, r => Resposta.Json(r.Caminho.Contains("page=1") ? Pagina(100, 0) : Pagina(1, 100))))
            using (var api = new ApiIfood(Validas(), null))
            {
                // ListarTodosProdutos requests pages of limit 100, starting at page 1, and stops
                // at the first page with fewer elements than the limit. Here that gives 100 + 1 =
                // 101 products.
                var produtos = await api.ListarTodosProdutos("m1");

                Assert.Equal(101, produtos.Count());
                Assert.Equal("p100", produtos.elements.Last().id);
                // The exact sequence of paths shows the page number counting up from 1 with the
                // limit fixed at 100, and no third request.
                Assert.Equal(new[] { "/catalog/v1.0/merchants/m1/products?limit=100&page=1", "/catalog/v1.0/merchants/m1/products?limit=100&page=2" }, servidor.Recebidas.Select(r => r.Caminho));
            }
        }

        [Fact]
        public void Hash_do_item_muda_so_quando_o_conteudo_muda()
        {
            // Item builds two items that differ only in price, so the hash comparisons below
            // isolate the effect of that one field.
            CreateItemApiItem Item(decimal preco) => CreateItemApiItem.Criar().ComCodigoBarras("0789").ComName("Arroz").ComPrices(CreateItemApiPrices.Criar().ComPrice(preco)).ComChannel("ifood-app");

            // Separate instances with equal content give equal hashes, so the hash depends only on
            // the content, not on object identity.
            Assert.Equal(Item(10m).CalcularHash(), Item(10m).CalcularHash());
            Assert.NotEqual(Item(10m).CalcularHash(), Item(11m).CalcularHash());
        }
    }
}
