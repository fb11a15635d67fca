using System;
using System.Configuration;

namespace MelriRa.Infrastructure.Crosscutting.Service
{
    /// <summary>
    /// Addresses and keys of the outside web APIs: each is a setting, read from the appSettings key
    /// of that name and, where the configuration file has no such key, from the environment
    /// variable of the same name. No address is built in.
    /// </summary>
    public static class ConfiguracaoApiExterna
    {
        public static string ObterValor(string chave)
        {
            var valor = ConfigurationManager.AppSettings[chave];

            return string.IsNullOrWhiteSpace(valor) ? Environment.GetEnvironmentVariable(chave) : valor;
        }

        /// <summary>
        /// The base address of an API, always ending in "/" so relative paths append to it.
        /// </summary>
        public static Uri ObterEndereco(string chave)
        {
            var valor = ObterValor(chave);

            if (string.IsNullOrWhiteSpace(valor))
                throw new InvalidOperationException($"O endereço da API externa não foi configurado: defina a configuração \"{chave}\".");

            return new Uri(valor.EndsWith("/") ? valor : valor + "/", UriKind.Absolute);
        }
    }
}
