/*
 * Declares a per-company e-commerce service keyed by idEmpresa strings. Read repositories for
 * server and general configuration come in through PreencherRepositorios. GetApi returns an
 * IApiEcommerce for a company. SetarPollingAction attaches a caller-supplied Thread to a company,
 * IsMonitoring reports on it per company, and Parar takes no company.
 */
using System.Threading;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;


namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IEcommerceService
    {
        IApiEcommerce GetApi(string idEmpresa);
        void PreencherRepositorios(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead);
        void SetarPollingAction(Thread thread, string idEmpresa);
        bool IsMonitoring(string idEmpresa);
        void Parar();
    }
}
