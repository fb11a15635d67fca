/*
 * Read contract for ConfiguracaoServidor, fetched by user identity or by company id, plus keyless
 * getters for Matriz-level settings.
 */
using System.Net;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public interface IConfiguracaoServidorRepositoryRead : IRepositoryRead<ConfiguracaoServidor>
    {
        ConfiguracaoServidor Get(IUsuarioIdentity usuarioIdentity);
        ConfiguracaoServidor Get(string idEmpresa);

        #region Métodos para a Matriz

        /// <summary>
        /// These getters take no key, so the caller never chooses the company; the proxy is
        /// returned as a System.Net IWebProxy.
        /// </summary>
        Catraca GetConfiguracaoCatracaMatriz();
        Revenda GetConfiguracaoRevendaMatriz();
        Backup GetConfiguracaoBackupMatriz();
        IWebProxy GetProxyMatriz();

        #endregion
    }
}
