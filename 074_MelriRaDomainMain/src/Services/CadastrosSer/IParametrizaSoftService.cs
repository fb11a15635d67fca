/*
 * Returns an API client for a company id asynchronously and stores a token for a company. Through
 * PreencherRepositorios it receives the configuration, person and server-configuration readers and
 * a configuration writer, which it needs for its work.
 */
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    public interface IParametrizaSoftService
    {
        Task<ApiParametrizaSoftService> GetApi(string idEmpresa);
        void PreencherRepositorios(IConfiguracaoRepositoryRead configuracaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite);
        void SalvarToken(string idEmpresa, string token);
    }
}
