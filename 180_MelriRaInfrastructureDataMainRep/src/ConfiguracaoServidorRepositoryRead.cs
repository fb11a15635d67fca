/*
 * Reads server configuration records per company and, for the active head-office company (Matriz),
 * returns its turnstile, backup, reseller and proxy settings. Company lookups go through
 * EntityBaseEmpresaSpecification.PorEmpresa with FindOne. The head-office methods first fetch the
 * first active Matriz, throw when none exists, and then look up that company's configuration.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System.Net;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ConfiguracaoServidorRepositoryRead : RepositoryRead<ConfiguracaoServidor>, IConfiguracaoServidorRepositoryRead
    {

        /// <summary>
        /// Resolves the company from the identity's IdEmpresa and delegates to the string overload.
        /// </summary>
        public ConfiguracaoServidor Get(IUsuarioIdentity usuarioIdentity)
        {
            return Get(usuarioIdentity.IdEmpresa);
        }

        public ConfiguracaoServidor Get(string idEmpresa)
        {
            return FindOne(EntityBaseEmpresaSpecification<ConfiguracaoServidor>.PorEmpresa(idEmpresa));
        }

        public Catraca GetConfiguracaoCatracaMatriz()
        {
            // No sort is given, so with several active head offices whichever one the query
            // returns first is used.
            var matriz = GetCollection<Matriz>().Find(x => x.Ativo && x is Matriz).FirstOrDefault();

            if (HelperObject.IsNull(matriz))
                throw new System.Exception("Nenhuma matriz ativa foi encontrada");

            var configuracao = FindOne(EntityBaseEmpresaSpecification<ConfiguracaoServidor>.PorEmpresa(matriz.Id));

            // With no stored configuration for the head office the defaults from
            // ConfiguracaoServidorPadrao are returned, so callers get a value unless the Matriz
            // lookup throws; a stored record returns its Catraca section as is.
            return HelperObject.IsNotNull(configuracao) ? configuracao.Catraca : ConfiguracaoServidorPadrao.ConfiguracaoCatraca() as Catraca;
        }

        public Backup GetConfiguracaoBackupMatriz()
        {
            var matriz = GetCollection<Matriz>().Find(x => x.Ativo && x is Matriz).FirstOrDefault();

            if (HelperObject.IsNull(matriz))
                throw new System.Exception("Nenhuma matriz ativa foi encontrada");

            var configuracao = FindOne(EntityBaseEmpresaSpecification<ConfiguracaoServidor>.PorEmpresa(matriz.Id));

            // Same fallback as the turnstile settings: the stored Backup section, or the default
            // backup settings when the head office has no record.
            return HelperObject.IsNotNull(configuracao) ? configuracao.Backup : ConfiguracaoServidorPadrao.ConfiguracaoBackup() as Backup;
        }

        public IWebProxy GetProxyMatriz()
        {
            // This query runs on the Pessoa collection, filtered to the Matriz type.
            var matriz = GetCollection<Pessoa>().Find(x => x.Ativo && x is Matriz).FirstOrDefault();

            if (HelperObject.IsNull(matriz))
                throw new System.Exception("Nenhuma matriz ativa foi encontrada");

            var configuracao = FindOne(EntityBaseEmpresaSpecification<ConfiguracaoServidor>.PorEmpresa(matriz.Id));

            // Unlike the other head-office getters there is no default: a missing configuration or
            // a missing Geral section returns null instead of a proxy.
            if (HelperObject.IsNull(configuracao) || HelperObject.IsNull(configuracao.Geral))
                return null;

            // Builds the proxy from the Valor of the user, password, host and port settings in
            // Geral.
            return Proxy.Criar()
                        .ComUsuario(configuracao.Geral.UsuarioProxy.Valor)
                        .ComSenha(configuracao.Geral.SenhaProxy.Valor)
                        .ComHost(configuracao.Geral.EnderecoProxy.Valor)
                        .ComPorta(configuracao.Geral.PortaProxy.Valor)
                        .ObterProxy();
        }

        public Revenda GetConfiguracaoRevendaMatriz()
        {
            var matriz = GetCollection<Matriz>().Find(x => x.Ativo && x is Matriz).FirstOrDefault();

            if (HelperObject.IsNull(matriz))
                throw new System.Exception("Nenhuma matriz ativa foi encontrada");

            var configuracao = FindOne(EntityBaseEmpresaSpecification<ConfiguracaoServidor>.PorEmpresa(matriz.Id));

            return HelperObject.IsNotNull(configuracao) ? configuracao.Revenda : ConfiguracaoServidorPadrao.ConfiguracaoRevenda() as Revenda;
        }
    }
}
