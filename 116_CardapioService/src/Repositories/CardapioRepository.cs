/*
 * Fetches the menus (cardápios) of one issuer from a remote server and turns the JSON reply into
 * menu, item and add-on models. Obter reads the configuration, sends a GET to the server address
 * plus the menu path plus the issuer id, and blocks until the reply has been handled. The reply is
 * turned into models by the chain Converter → ConverterItem → ConverterAdicional. The
 * configuration loaded in Obter is kept in _configuracao, where Converter and ConverterItem read
 * their image-display flags, so Obter must run before them.
 */
using CardapioService.Models;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace CardapioService.Repositories
{
    public class CardapioRepository : BaseRepository, ICardapioRepository
    {
        private readonly IConfiguracaoRepository _configuracaoRepository;
        /// <summary>
        /// Built from the base class's image directory with "cardapio/" appended.
        /// </summary>
        private readonly string diretorioImagensCardapio = $"{diretorioImagens}cardapio/";
        protected string apiEnderecoCardapio = $"{apiEndereco}cardapios/";
        /// <summary>
        /// Set on each Obter call; Converter and ConverterItem read it, and if it is still null
        /// they throw inside their try and return null.
        /// </summary>
        private ConfiguracaoModel _configuracao;

        public CardapioRepository(IConfiguracaoRepository configuracaoRepository)
        {
            _configuracaoRepository = configuracaoRepository;

            // Ensures Content/img/cardapio exists under the application base directory before any
            // conversion runs.
            var caminho = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content", "img", "cardapio");

            if (!Directory.Exists(caminho))
            {
                Directory.CreateDirectory(caminho);
            }
        }

        public List<CardapioModel> Obter(string idEmitente)
        {
            var cardapios = new List<CardapioModel>();

            try
            {
                // Must be loaded before conversion starts, because the converters copy their
                // display flags from it.
                _configuracao = _configuracaoRepository.Obter();
                var endereco = $"{_configuracaoRepository.Obter().EnderecoServidor}{apiEnderecoCardapio}{idEmitente}";

                // Wait() blocks the caller until the continuation has filled the list, and it
                // wraps any failure in an AggregateException, which the outer catch replaces.
                new HttpClient().GetAsync($"{endereco}").ContinueWith((taskwithresponse) =>
                {
                    var response = taskwithresponse.Result.Content.ReadAsStringAsync().Result;
                    try
                    {
                        // The reply is appended to the log file only when that file already
                        // exists; any error while writing is ignored so that parsing still goes
                        // ahead.
                        if (File.Exists(@"C:\ZenriZo\SuiteG6\Log\LogCardapio.txt"))
                        {
                            using (StreamWriter outputFile = new StreamWriter(@"C:\ZenriZo\SuiteG6\Log\LogCardapio.txt", true))
                            {
                                outputFile.WriteLine($"{response}");
                                outputFile.Close();
                            }
                        }
                    }
                    catch (Exception) { }

                    // The body must be a JSON array; each element stays dynamic so that its fields
                    // are read by name in Converter.
                    dynamic cardapiosJson = JsonConvert.DeserializeObject<List<dynamic>>(response);
                    cardapios.AddRange(((IEnumerable<dynamic>)cardapiosJson).Select(cardapioJson => (CardapioModel)Converter(cardapioJson)));
                }).Wait();
                return cardapios;
            }
            catch
            {
                // Any failure, whether in HTTP, reading, JSON parsing or configuration, surfaces
                // as this one generic message.
                throw new Exception("Falha na conexão com o servidor.");
            }
        }

        private CardapioModel Converter(dynamic cardapioJson)
        {
            try
            {
                var cardapio = new CardapioModel()
                {
                    Id = (string)cardapioJson.id.ToString(),
                    Descricao = (string)cardapioJson.descricao.ToString(),
                    Imagem = new Info(Imagem((string)cardapioJson.imagem.ToString(), "cardapio", (string)cardapioJson.id.ToString(), diretorioImagensCardapio))
                };

                // An item whose conversion fails comes back null and is skipped, so one bad item
                // does not drop the whole menu.
                foreach (dynamic item in (IEnumerable)cardapioJson.itens)
                {
                    dynamic itemConvertido = ConverterItem(item);
                    if (itemConvertido != null)
                        cardapio.Itens.Add(itemConvertido);
                }
                cardapio.VisualizarImagemCardapios = _configuracao.VisualizarImagemCardapios;
                return cardapio;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private ItemCardapioModel ConverterItem(dynamic itemCardapioJson)
        {
            try
            {
                var item = new ItemCardapioModel()
                {
                    CodigoInterno = (string)itemCardapioJson.codigoInterno.ToString(),
                    Descricao = (string)itemCardapioJson.descricao.ToString(),
                    Caracteristica = (string)itemCardapioJson.caracteristica.ToString(),
                    Preco = new Moeda((decimal)Convert.ToDecimal(itemCardapioJson.preco)),
                    Imagem = new Info(Imagem((string)itemCardapioJson.imagem.ToString(), "item", (string)itemCardapioJson.codigoInterno.ToString(), diretorioImagensCardapio))
                };

                // Add-ons that fail to convert are skipped in the same way as items.
                foreach (dynamic additionalJson in (IEnumerable)itemCardapioJson.adicionais)
                {
                    dynamic additional = ConverterAdicional(additionalJson);
                    if (additional != null)
                        item.Adicionais.Add(additional);
                }

                item.VisualizarImagemProdutos = _configuracao.VisualizarImagemProdutos;

                return item;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private AdicionalModel ConverterAdicional(dynamic adicionarlJson)
        {
            try
            {
                var adicional = new AdicionalModel()
                {
                    Descricao = (string)adicionarlJson.descricao.ToString(),
                    Preco = new Moeda((decimal)Convert.ToDecimal(adicionarlJson.preco))
                };

                return adicional;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
