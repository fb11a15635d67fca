/*
 * Fetches issuer ("emitente") records from the server's "emitentes/" endpoint and keeps one issuer
 * cached as JSON in a local file. The parameterless Obter lists all issuers. Obter(id) reads the
 * cache first and asks the server only when the cached id differs, then writes the result back
 * through Salvar. Both server calls block on the HTTP task and build each model with Converter.
 */
using CardapioService.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace CardapioService.Repositories
{
    public class EmitenteRepository : BaseRepository, IEmitenteRepository
    {
        private readonly IConfiguracaoRepository _configuracaoRepository;
        /// <summary>
        /// Suffix joined to the configured server address at each call, so changes to the
        /// configuration are picked up without recreating the repository.
        /// </summary>
        protected string apiEnderecoEmitente = string.Format("{0}emitentes/", apiEndereco);

        public EmitenteRepository(IConfiguracaoRepository configuracaoRepository)
        {
            _configuracaoRepository = configuracaoRepository;
        }

        public List<EmitenteModel> Obter()
        {
            var emitentes = new List<EmitenteModel>();

            try
            {
                var url = string.Format("{0}{1}", _configuracaoRepository.Obter().EnderecoServidor, apiEnderecoEmitente);
                var httpClient = new HttpClient();

                // Wait blocks until the continuation has filled emitentes, so the list is complete
                // at return; any failure inside it surfaces here and becomes the generic message
                // below.
                httpClient.GetAsync(string.Format("{0}", url)).ContinueWith(taskwithresponse =>
                {
                    var response = taskwithresponse.Result;

                    var jsonString = response.Content.ReadAsStringAsync();

                    var jsonStrings = JsonConvert.DeserializeObject<List<dynamic>>(jsonString.Result);

                    foreach (var jsonString2 in jsonStrings)
                    {
                        emitentes.Add(Converter(jsonString2, false));
                    }
                }).Wait();

                return emitentes;
            }
            catch
            {
                throw new Exception("Falha na conexão com o servidor.");
            }
        }

        public EmitenteModel Obter(string idEmitente)
        {
            var emitente = new EmitenteModel();

            // Blank ids and "0" mean no issuer, so an empty model is returned without reading the
            // file or calling the server.
            if (string.IsNullOrWhiteSpace(idEmitente) || idEmitente == "0")
            {
                return emitente;
            }

            // A missing or unreadable cache is only logged; emitente stays empty, the id check
            // fails and the server is queried.
            try
            {
                emitente = Converter(JsonConvert.DeserializeObject<dynamic>(File.ReadAllText(arquivoEmitente)), true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            
            // The file holds a single issuer, so asking for a different id misses and the server
            // result overwrites the cache.
            if (emitente?.Id == idEmitente)
            {
                return emitente;
            }

            try
            {
                var url = string.Format("{0}{1}{2}", _configuracaoRepository.Obter().EnderecoServidor, apiEnderecoEmitente, idEmitente);
                var httpClient = new HttpClient();

                httpClient.GetAsync(string.Format("{0}", url)).ContinueWith(taskwithresponse =>
                {
                    var response = taskwithresponse.Result;

                    var jsonString = response.Content.ReadAsStringAsync();

                    var jsonStrings = JObject.Parse(jsonString.Result);

                    emitente = Converter(jsonStrings, false);
                }).Wait();
            }
            catch
            {
                throw new Exception("Falha na conexão com o servidor.");
            }

            Salvar(emitente);

            return emitente;
        }

        /// <summary>
        /// local is true for cache data, whose logo was already produced by Imagem and is kept as
        /// is. Server data with a non-empty logo goes through Imagem. A missing property makes the
        /// dynamic ToString call throw.
        /// </summary>
        private EmitenteModel Converter(dynamic emitenteJson, bool local)
        {
            var fileImagem = ((string)emitenteJson.logo.ToString());

            if (!local && !string.IsNullOrWhiteSpace(fileImagem))
                fileImagem = (string)Imagem(emitenteJson.logo.ToString(), "logo", emitenteJson.id.ToString(), diretorioImagens);

            return new EmitenteModel(
                emitenteJson.id.ToString(),
                emitenteJson.nome.ToString(),
                emitenteJson.fantasia.ToString(),
                fileImagem,
                emitenteJson.endereco.ToString(),
                emitenteJson.telefone.ToString(),
                emitenteJson.cnpj.ToString(),
                emitenteJson.email.ToString(),
                emitenteJson.sobre.ToString(),
                emitenteJson.facebook.ToString(),
                emitenteJson.site.ToString(),
                emitenteJson.twitter.ToString());
        }

        /// <summary>
        /// Write failures are only logged, so the caller is never told the cache is stale.
        /// </summary>
        public void Salvar(EmitenteModel emitente)
        {
            try
            {
                File.WriteAllText(arquivoEmitente, JsonConvert.SerializeObject(emitente.AsJson(), Formatting.Indented));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void AtualizarLocal(EmitenteModel emitente)
        {
            Salvar(emitente);
        }
    }
}
