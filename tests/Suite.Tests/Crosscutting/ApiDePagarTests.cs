/*
 * Checks the payment API client against ServidorApiLocal, a local server registered under
 * ApiDePagar.ChaveEndereco. The server records each request's path, method, headers and body, and
 * answers through a callback. These tests cover sign-in before the first call when credentials are
 * expired, bearer-token reuse, the Idempotency-Key header, the JSON bodies sent, and how errors
 * are sorted into definitive refusals versus server failures.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;
using Newtonsoft.Json.Linq;
using Xunit;
using Resposta = Suite.Tests.Crosscutting.ServidorApiLocal.Resposta;

namespace Suite.Tests.Crosscutting
{
    /// <summary>
    /// Tests in one xUnit collection run one after another. All of these tests register their
    /// server under the same address key.
    /// </summary>
    [Collection("ApiDePagar")]
    public class ApiDePagarTests
    {
        /// <summary>
        /// The sign-in path always gets token "t1", valid for 3600 seconds. Every other path gets
        /// the given JSON.
        /// </summary>
        private static Resposta Responder(ServidorApiLocal.Requisicao r, string json)
        {
            return r.Caminho == "/v2/autenticacao" ? Resposta.Json(@"{""token"":""t1"",""expira_em"":3600}") : Resposta.Json(json);
        }

        [Fact]
        public async Task Boleto_emitido_apos_entrar_com_usuario_e_senha_e_com_chave_de_idempotencia()
        {
            using (var servidor = new ServidorApiLocal(ApiDePagar.ChaveEndereco, r => Responder(r, @"{""id"":""b1"",""status"":""PENDENTE"",""status_version"":2,""valor"":""10.50""}")))
            using (var api = new ApiDePagar(new Credentials("empresa", "senha", DateTime.Now.AddMinutes(-1)), null))
            {
                var boleto = CreateBoleto.Criar().ComTipo("BOLETO").ComValor(10.5m).ComConta("c1").ComDataVencimento("2024-06-10")
                    .ComPagador(new PagadorBuilder().ComCnpjCpf("12345678909").ComNome("Ana"));

                var resposta = await api.PostTransacaoV2Async<BoletoResponse>(boleto, "chave-1", "req-1");

                var requisicoes = servidor.Recebidas.ToList();
                Assert.Equal("/v2/autenticacao", requisicoes[0].Caminho);
                // The sign-in body carries the user name from the credentials.
                Assert.Equal("empresa", (string)JObject.Parse(requisicoes[0].Corpo)["usuario"]);
                Assert.Equal("/v2/transacoes/boleto", requisicoes[1].Caminho);
                Assert.Equal("Bearer t1", requisicoes[1].Cabecalhos["Authorization"]);
                Assert.Equal("chave-1", requisicoes[1].Cabecalhos["Idempotency-Key"]);
                var corpo = JObject.Parse(requisicoes[1].Corpo);
                // The amount is sent as the number 10.5, not as a string.
                Assert.Equal(10.5m, (decimal)corpo["valor"]);
                Assert.Equal("Ana", (string)corpo["pagador"]["nome"]);
                Assert.Equal("b1", resposta.id);
                // The response's snake_case fields are filled from the JSON.
                Assert.Equal(2, resposta.status_version);
            }
        }

        [Fact]
        public async Task Boletos_sincronizados_confirmados_por_id_e_status_com_o_mesmo_token()
        {
            // GET returns the updated slips. The POST confirmation gets an empty body.
            using (var servidor = new ServidorApiLocal(ApiDePagar.ChaveEndereco, r => Responder(r, r.Metodo == "GET" ? @"[{""id"":""b1"",""status"":""PAGO"",""data_de_pagamento"":""2024-06-01T00:00:00""}]" : "")))
            using (var api = new ApiDePagar(new Credentials("empresa", "senha", DateTime.MinValue), null))
            {
                var boletos = await api.SincronizarBoletos();
                await api.ConfirmarBoletosSincronizados(boletos.Select(b => new Transacoes { id = b.id, status = b.status }));

                var requisicoes = servidor.Recebidas.ToList();
                // Only one sign-in appears across both calls, so the token from the first call is
                // reused.
                Assert.Equal(new[] { "/v2/autenticacao", "/v2/boletos/atualizados", "/v2/boletos/atualizados/confirmacao" }, requisicoes.Select(r => r.Caminho));
                Assert.Equal(new DateTime(2024, 6, 1), boletos.Single().data_de_pagamento);
                // DeepEquals compares structure, not formatting. The confirmation wraps only id
                // and status in "transacoes".
                Assert.True(JToken.DeepEquals(JObject.Parse(@"{""transacoes"":[{""id"":""b1"",""status"":""PAGO""}]}"), JObject.Parse(requisicoes[2].Corpo)));
            }
        }

        [Fact]
        public async Task Cobranca_da_carteira_usa_a_referencia_como_chave_de_idempotencia()
        {
            using (var servidor = new ServidorApiLocal(ApiDePagar.ChaveEndereco, r => Responder(r, @"{""id"":""c9"",""qr_code_text"":""000201""}")))
            using (var api = new ApiDePagar(new Credentials("empresa", "senha", DateTime.MinValue), null))
            {
                var cobranca = await api.CriarCobrancaShipay(CreateCobrancaShipay.Criar().ComOrderRef("venda-7").ComTotal(20m).ComWallet("pix"));

                var requisicao = servidor.Recebidas.Last();
                Assert.Equal("/v2/transacoes/shipay/cobrancas", requisicao.Caminho);
                // The order reference becomes the idempotency key; no separate key is passed.
                Assert.Equal("venda-7", requisicao.Cabecalhos["Idempotency-Key"]);
                Assert.Equal("000201", cobranca.qr_code_text);
            }
        }

        [Fact]
        public async Task Recusa_do_pedido_e_definitiva_e_falha_do_servidor_nao()
        {
            // The lambda captures this variable, so changing it between calls changes what the
            // server answers.
            var status = 422;
            using (var servidor = new ServidorApiLocal(ApiDePagar.ChaveEndereco, r => r.Caminho == "/v2/autenticacao" ? Responder(r, null) : new Resposta { Status = status, Corpo = "{\"erro\":\"CPF invalido\"}" }))
            using (var api = new ApiDePagar(new Credentials("empresa", "senha", DateTime.MinValue), null))
            {
                var recusa = await Assert.ThrowsAsync<ApiDePagarException>(() => api.ObterBoleto("b1"));
                status = 503;
                var falha = await Assert.ThrowsAsync<ApiDePagarException>(() => api.ObterBoleto("b1"));

                // A 422 refusal is marked definitive and keeps the server's body in Conteudo. The
                // 503 failure is not marked definitive.
                Assert.True(recusa.RejeicaoDefinitiva);
                Assert.Contains("CPF invalido", recusa.Conteudo);
                Assert.False(falha.RejeicaoDefinitiva);
            }
        }
    }
}
