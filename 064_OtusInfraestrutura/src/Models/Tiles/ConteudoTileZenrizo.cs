/*
 * Shows a rotating banner on a tile, advancing to the next image every 15 seconds and exposing the
 * current path through EnderecoBanner. The working instance, made by Build, waits for a
 * ConfiguracaoServidorDto from the event publisher and then asks the API for an image list. If the
 * request faults, it falls back to the files in the Tiles folder. Otherwise it keeps images for
 * all branches plus the current branch, deletes cached images the API no longer lists, and reuses
 * cached metadata from Urls or downloads. The Imagens list is shared by the timer thread and these
 * task continuations.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using Classes = MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;

namespace Otus.Infraestrutura.Models.Tiles
{
    public class ConteudoTileZenrizo : ConteudoTile
    {
        private IDisposable _eventos;
        private bool _pararDeAlterarImagens;
        private readonly IDisposable _disposable;

        /// <summary>
        /// All folders hang off the directory of the running executable, so the cache moves with
        /// the install.
        /// </summary>
        private static readonly string _pastaExecutavel =
            Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
        /// <summary>
        /// Tiles holds downloaded images with id_pai 0, Internas those with any other id_pai, and
        /// Urls one XML metadata file per cached image.
        /// </summary>
        public static readonly string _caminhoTiles = Path.Combine(_pastaExecutavel, "Images", "Tiles");
        public static readonly string CaminhoInternas = Path.Combine(_caminhoTiles, "Internas");
        public static readonly string _caminhoUrls = Path.Combine(_caminhoTiles, "Urls");

        /// <summary>
        /// Template instance returned by Criar; it has no subscription, timer or image list, and
        /// Build turns it into a working tile.
        /// </summary>
        protected ConteudoTileZenrizo()
        {

        }

        protected ConteudoTileZenrizo(string caminhoImagem, IEventPublisher eventPublisher)
            : base("ZenriZo Tecnologia", null, caminhoImagem, Visibility.Collapsed, null, eventPublisher)
        {
            // The handler releases its own subscription first, then starts the image fetch with
            // the configuration it received.
            _disposable = eventPublisher.GetEvent<ConfiguracaoServidorDto>(configuracaoServidor =>
            {
                _disposable.Dispose();
                ObterImagens(configuracaoServidor);
            });

            Imagens = new Lista<string>();
            AlternarImagens();
        }

        public Lista<string> Imagens { get; set; }

        public string EnderecoBanner
        {
            get { return GetProperty(() => EnderecoBanner); }
            set { SetProperty(() => EnderecoBanner, value); }
        }

        private void AlternarImagens()
        {
            // Each 15-second tick runs on a new thread, so EnderecoBanner changes off the UI
            // thread; the Where filter stops advancing once Dispose sets the flag. Example:
            // started at 0 s, the banner changes at 15 s and again at 30 s.
            _eventos = Observable.Interval(TimeSpan.FromSeconds(15))
                .ObserveOn(NewThreadScheduler.Default).Where(x => !_pararDeAlterarImagens).Do(l =>
                {
                    Imagens.PosicionarNoProximo();
                    EnderecoBanner = Imagens.ItemSelecionado;
                }).Subscribe();
        }

        private void ObterImagens(ConfiguracaoServidorDto configuracaoServidor)
        {
            try
            {
                // The try only covers starting the request; failures inside the continuation stay
                // in its task, which nothing here awaits.
                new ApiZenrizoService(null).Get<Classes.Imagem>(Classes.Imagem.Criar().EndPoint).ContinueWith(task =>
                {
                    // task.Exception is non-null only for a faulted task, so every faulted request
                    // takes this branch whatever its status code.
                    if (task.Exception?.GetLastException()?.Message?.Contains("404") == true ||
                        task.Exception?.GetLastException()?.Message?.Contains("503") == true ||
                        task.IsFaulted)
                    {
                        CarregarImagensDaPasta();
                        // Throwing ends this continuation, so none of the folder, filter or
                        // download steps below run after the fallback.
                        throw new Exception();
                    }

                    // The folders are created before ObterTilesImagensPasta lists Urls, since
                    // Directory.GetFiles throws on a missing directory.
                    if (!Directory.Exists(_caminhoTiles))
                        Directory.CreateDirectory(_caminhoTiles);

                    if (!Directory.Exists(CaminhoInternas))
                        Directory.CreateDirectory(CaminhoInternas);

                    if (!Directory.Exists(_caminhoUrls))
                        Directory.CreateDirectory(_caminhoUrls);

                    var imagenEncontradas = task.Result.ToListEmptyWhenNull();

                    var imagensAseremBaixadas = new List<Classes.Imagem>();

                    imagensAseremBaixadas.AddRange(imagenEncontradas
                        .Where(x => x.ramo.Contains("todos")));

                    if (DadosSistema.IsRestaurante)
                    {
                        imagensAseremBaixadas.AddRange(
                            imagenEncontradas.Where(x => x.ramo.Contains("restaurante")));
                    }
                    else if (DadosSistema.IsPostoCombustivel)
                    {
                        imagensAseremBaixadas.AddRange(imagenEncontradas.Where(x =>
                            x.ramo.Contains("postocombustivel")));
                    }
                    else if (DadosSistema.IsFarmacia)
                    {
                        imagensAseremBaixadas.AddRange(
                            imagenEncontradas.Where(x => x.ramo.Contains("farmacia")));
                    }
                    else if (DadosSistema.IsPet)
                    {
                        imagensAseremBaixadas.AddRange(
                            imagenEncontradas.Where(x => x.ramo.Contains("pet")));
                    }
                    else if (DadosSistema.IsHotel)
                    {
                        imagensAseremBaixadas.AddRange(
                            imagenEncontradas.Where(x => x.ramo.Contains("hotel")));
                    }
                    else
                    {
                        imagensAseremBaixadas.AddRange(imagenEncontradas.Where(x =>
                            x.ramo.Contains("comercio")));
                    }

                    // Pruning runs before the cache is read, so tilesObtidos holds only entries
                    // the API still lists; with an empty API list every cached entry is removed
                    // and nothing is downloaded.
                    ApagarImagensRemanescentes(imagensAseremBaixadas);

                    var tilesObtidos = ObterTilesImagensPasta().Values.ToListEmptyWhenNull();

                    foreach (var imagem in imagensAseremBaixadas)
                    {
                        // Cache entries are matched by the NomeImagemApi derived from the URL; a
                        // hit is reused without downloading, a miss builds a proxy from the server
                        // configuration and downloads.
                        var tile = tilesObtidos.FirstOrDefault(x =>
                            x.NomeImagemApi.Equals(TileImagem.Criar(imagem.url_imagem).NomeImagemApi));

                        if (tile == null)
                        {
                            ObterImagemApi(imagem, ObterProxy(configuracaoServidor));

                            continue;
                        }

                        AdicionarImagem(tile);
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lists only files directly in the Tiles folder; images in Internas and metadata in Urls
        /// are not added.
        /// </summary>
        private void CarregarImagensDaPasta()
        {
            var diretorio = new DirectoryInfo(_caminhoTiles);

            foreach (var imagem in diretorio.GetFiles())
            {
                Imagens.Adicionar(imagem.FullName);
            }
        }

        /// <summary>
        /// Deletes the XML metadata first and then the image it points to; a failed image delete is
        /// ignored, but a failed XML delete propagates to the caller.
        /// </summary>
        private void ApagarImagensRemanescentes(IEnumerable<Classes.Imagem> imagensApi)
        {
            var tilesObtidos = ObterTilesImagensPasta();

            var tilesImagensApi = imagensApi.Select(x => TileImagem.Criar(x.url_imagem))
                .ToListEmptyWhenNull();

            foreach (var tile in tilesObtidos)
            {
                var nomeImagem = tile.Value;

                if (!tilesImagensApi.Any(x => x.NomeImagemApi.Equals(nomeImagem.NomeImagemApi)))
                {
                    File.Delete(tile.Key);

                    try
                    {
                        File.Delete(nomeImagem.CaminhoImagemPasta);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Keys are the XML file paths and values their deserialized TileImagem; one unreadable
        /// file makes the whole call throw.
        /// </summary>
        private IDictionary<string, TileImagem> ObterTilesImagensPasta()
        {
            var arquivosPasta = Directory.GetFiles(_caminhoUrls);

            return arquivosPasta.ToDictionary(arquivo => arquivo, HelperXml.DeserializeFromXmlFile<TileImagem>);
        }

        private IWebProxy ObterProxy(ConfiguracaoServidorDto dto)
        {
            return Proxy.Criar()
                .ComUsuario(dto.Geral.UsuarioProxy.Valor)
                .ComSenha(dto.Geral.SenhaProxy.Valor)
                .ComHost(dto.Geral.EnderecoProxy.Valor)
                .ComPorta(dto.Geral.PortaProxy.Valor)
                .ObterProxy();
        }

        private void ObterImagemApi(Classes.Imagem imagem, IWebProxy proxy)
        {
            try
            {
                var nomeImagem = imagem.ObterNome();

                // An id_pai of 0 places the file in the Tiles root and any other value in
                // Internas; errors here just skip the image until the next fetch.
                var endereco = Path.Combine(imagem.id_pai == 0 ? _caminhoTiles : CaminhoInternas, nomeImagem);

                EfetuarDownloadImagem(imagem, endereco, proxy);
            }
            catch (Exception)
            {
            }
        }

        private void EfetuarDownloadImagem(Classes.Imagem imagem, string destino, IWebProxy proxy)
        {
            var client = new MyWebClient(proxy);

            // The client is disposed when the download ends; on failure no XML is written, so the
            // next fetch finds no cache entry and tries the download again.
            client.DownloadFileTaskAsync(new Uri(imagem.url_imagem), destino).ContinueWith(task =>
            {
                client.Dispose();

                if(task.IsFaulted)
                    return;
              
                var tileImagem = SalvarTileImagem(imagem.url_imagem, destino);

                AdicionarImagem(tileImagem);
            });
        }

        /// <summary>
        /// Writing this XML into Urls is what lets later fetches recognize the image as cached.
        /// </summary>
        private TileImagem SalvarTileImagem(string urlImagem, string caminhoImagem)
        {
            var tileImagem = TileImagem.Criar(urlImagem, caminhoImagem);
            var caminhoXml = tileImagem.ObterNomeArquivoCompleto(_caminhoUrls);

            HelperXml.SerializeToXmlFile(tileImagem, caminhoXml);

            return tileImagem;
        }

        private void AdicionarImagem(TileImagem tileImagem)
        {
            // Images flagged IsImagemInterna stay on disk but never enter the rotation.
            if (tileImagem.IsImagemInterna)
                return;

            Imagens.Adicionar(tileImagem.CaminhoImagemPasta);
        }

        public override void Dispose()
        {
            // The flag is set first so later ticks stop advancing before the list is disposed; the
            // null checks cover the template instance, which has no list or timer.
            _pararDeAlterarImagens = true;
            Imagens?.Dispose();
            _eventos?.Dispose();
            base.Dispose();
        }

        public static ConteudoTile Criar()
        {
            return new ConteudoTileZenrizo();
        }

        public override ConteudoTile Build()
        {
            // Creates the working tile from the template's image path and publisher; only this
            // constructor starts the subscription and the timer.
            return new ConteudoTileZenrizo(CaminhoImagem, EventPublisher);
        }

        private class MyWebClient : WebClient
        {
            public MyWebClient(IWebProxy proxy)
            {
                // The proxy is replaced only when one is given; otherwise WebClient keeps its
                // default.
                if (proxy != null)
                    Proxy = proxy;
            }

            protected override WebRequest GetWebRequest(Uri uri)
            {
                var w = base.GetWebRequest(uri);
                // Every request this client creates gets a 10000 ms (10 s) timeout.
                w.Timeout = 10000;

                return w;
            }
        }
    }
}
