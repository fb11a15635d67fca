/*
 * Drives the menu site over real HTTP. Each test instance starts a Nancy self host on a free
 * loopback port and calls it with HttpClient. For the menu page, a HttpListener on port 12228
 * plays the menu server and answers exactly two requests from a background thread. The site keeps
 * its settings in JSON files in the working directory. Dispose stops the host and deletes those
 * files, so each test starts with no business configured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CardapioService.Models;
using CardapioService.Modules;
using CardapioService.Repositories;
using Nancy;
using Nancy.Hosting.Self;
using Xunit;
using HttpStatusCode = System.Net.HttpStatusCode;

namespace Suite.Tests.CardapioService
{
    /// <summary>
    /// The menu site's modules served by the self host on this machine, reading a menu server that
    /// answers on the configured address (127.0.0.1 by default) and its fixed port.
    /// </summary>
    public class CardapioSiteTests : IDisposable
    {
        private readonly int _porta;
        private readonly NancyHost _host;

        public CardapioSiteTests()
        {
            // The host serves the modules of the loaded assemblies, as the program that holds them.
            Assert.NotNull(typeof(MainModule).Assembly);

            // Binding port 0 lets the system pick a free port. The listener is stopped at once so
            // the host can take that port.
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            _porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();

            _host = new NancyHost(new Uri($"http://127.0.0.1:{_porta}/"), new DefaultNancyBootstrapper(), new HostConfiguration());
            _host.Start();
        }

        public void Dispose()
        {
            _host.Dispose();
            // File.Delete does nothing when the file is absent, so tests that never save settings
            // are fine here too.
            File.Delete(Path.Combine(Directory.GetCurrentDirectory(), "Configuracao.json"));
            File.Delete(Path.Combine(Directory.GetCurrentDirectory(), "Emitente.json"));
        }

        [Fact]
        public void Home_page_shows_the_placeholder_business_while_none_is_configured()
        {
            var pagina = Obter("/");

            Assert.Contains("<title>Cardápio</title>", pagina);
            // With no business id configured, the page shows the placeholder name instead of
            // calling the server.
            Assert.Contains("<h1>Empresa Exemplo</h1>", pagina);
        }

        [Fact]
        public void Menu_page_lists_the_configured_business_menus_read_from_the_server_and_serves_their_images()
        {
            var imagem = new byte[] { 137, 80, 78, 71, 1, 2, 3 };
            // Once an issuer id is saved, the menu page asks the server for that id's business and
            // menus.
            new ConfiguracaoRepository().Salvar(new ConfiguracaoModel { IdEmitente = "E1" });

            using (var servidor = new HttpListener())
            {
                // The port must match the server address the site reads by default, which is why
                // it is fixed here and not picked like the host's.
                servidor.Prefixes.Add("http://127.0.0.1:12228/");
                servidor.Start();
                // GetContext blocks until a request arrives, so the thread serves exactly the two
                // requests the menu page makes.
                var respostas = new Thread(() =>
                {
                    for (var i = 0; i < 2; i++)
                    {
                        var contexto = servidor.GetContext();
                        // The answer is chosen by path. The business path gets a business, the
                        // menus path gets one menu whose image is base64 of gzipped bytes, and any
                        // other path gets an empty array.
                        var json = contexto.Request.Url.AbsolutePath == "/api/v1/emitentes/E1"
                            ? "{id:'E1',nome:'Bar do Zé Ltda',fantasia:'Bar do Zé',logo:'',endereco:'Rua A',telefone:'1',cnpj:'2',email:'a@b',sobre:'',facebook:'',site:'',twitter:''}"
                            : contexto.Request.Url.AbsolutePath == "/api/v1/cardapios/E1"
                                ? "[{id:'C1',descricao:'Lanches',imagem:'" + Convert.ToBase64String(Gzip(imagem)) + "',itens:[{codigoInterno:'7',descricao:'X-Salada',caracteristica:'',preco:12.5,imagem:'',adicionais:[{descricao:'Bacon',preco:3}]}]}]"
                                : "[]";
                        var corpo = Encoding.UTF8.GetBytes(json);
                        contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                        contexto.Response.Close();
                    }
                });
                respostas.Start();

                // The thread is already running and the listener was started before this request,
                // so the site's calls to the server are answered.
                var pagina = Obter("/cardapio");
                // Join is bounded, so a page that makes fewer calls cannot hang the test.
                respostas.Join(TimeSpan.FromSeconds(10));

                Assert.Contains("<title>Bar do Zé - Cardápio</title>", pagina);
                Assert.Contains("<h2>Lanches</h2>", pagina);
                Assert.Contains("X-Salada - R$", pagina);
                // The price 12.5 is shown with a comma decimal mark.
                Assert.Contains("12,50", pagina);
                Assert.Contains("<li>Bacon - R$", pagina);
                // The menu image is unpacked from gzip, saved under
                // Content/img/cardapio/cardapio_{id}.png and linked from the page.
                Assert.Contains("<img src=\"/Content/img/cardapio/cardapio_C1.png\"", pagina);
            }

            using (var cliente = new HttpClient())
            {
                // The host serves the saved file byte for byte as the bytes given before gzip.
                Assert.Equal(imagem, cliente.GetByteArrayAsync($"http://127.0.0.1:{_porta}/Content/img/cardapio/cardapio_C1.png").Result);
            }
        }

        [Fact]
        public void Panel_answers_unauthorized_without_sign_in_and_a_refused_sign_in_returns_to_the_login_with_the_error()
        {
            // Redirects are turned off so the 303 status and its Location header can be checked
            // directly.
            using (var cliente = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                // A panel route without a signed-in user answers 401, not a redirect.
                Assert.Equal(HttpStatusCode.Unauthorized, cliente.GetAsync($"http://127.0.0.1:{_porta}/configuracao/servidor").Result.StatusCode);

                var formulario = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("Username", "ana"),
                    new KeyValuePair<string, string>("Password", "errada")
                });
                var resposta = cliente.PostAsync($"http://127.0.0.1:{_porta}/login", formulario).Result;

                Assert.Equal(HttpStatusCode.SeeOther, resposta.StatusCode);
                // A refused sign-in redirects to the login page with error=true and the username
                // typed in.
                Assert.Equal("/login?error=true&username=ana", resposta.Headers.Location.OriginalString);
                Assert.Contains("Usuário ou senha inválidos.", Obter(resposta.Headers.Location.OriginalString));
            }
        }

        /// <summary>
        /// Obter returns the page body. GetStringAsync throws when the status is not a success, so
        /// a missing page fails the test.
        /// </summary>
        private string Obter(string caminho)
        {
            using (var cliente = new HttpClient())
            {
                return cliente.GetStringAsync($"http://127.0.0.1:{_porta}{caminho}").Result;
            }
        }

        /// <summary>
        /// The GZipStream must be disposed before ToArray, so the compressed data and its footer
        /// are written to the MemoryStream first.
        /// </summary>
        private static byte[] Gzip(byte[] dados)
        {
            using (var memoria = new MemoryStream())
            {
                using (var gzip = new GZipStream(memoria, CompressionMode.Compress))
                {
                    gzip.Write(dados, 0, dados.Length);
                }

                return memoria.ToArray();
            }
        }
    }
}
