/*
 * Stores a single configuration object as an indented JSON file, reading it back on load and
 * writing it on save.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using CardapioService.Models;

namespace CardapioService.Repositories
{
    public class ConfiguracaoRepository : IConfiguracaoRepository
    {
        /// <summary>
        /// Resolved against the process working directory when the repository is created, not
        /// against the executable location.
        /// </summary>
        private readonly string arquivoConfiguracao = Path.Combine(Directory.GetCurrentDirectory(), "Configuracao.json");

        public ConfiguracaoModel Obter()
        {
            try
            {
                return JsonConvert.DeserializeObject<ConfiguracaoModel>(File.ReadAllText(arquivoConfiguracao));
            }
            catch
            {
                // Any read or parse failure, such as a missing file or invalid JSON, yields a
                // default model instead of an exception.
                return new ConfiguracaoModel();
            }
        }

        public void Salvar(ConfiguracaoModel configuracao)
        {
            try
            {
                File.WriteAllText(arquivoConfiguracao, JsonConvert.SerializeObject(configuracao, Formatting.Indented));
            }
            catch (Exception ex)
            {
                // Write errors are only printed, so callers cannot tell a save failed.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
