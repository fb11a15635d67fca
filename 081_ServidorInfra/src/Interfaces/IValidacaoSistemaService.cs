/*
 * Declares an awaitable validation and a synchronous monitoring call, both receiving the same
 * DadosArquivoHabilitacao object as input.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;

namespace Servidor.Infra.Interfaces
{
    public interface IValidacaoSistemaService
    {
        Task ValidarSistemaAsync(DadosArquivoHabilitacao dadosArquivoHabilitacao);
        void MonitorarIntegridadeSistema(DadosArquivoHabilitacao dadosArquivoHabilitacao);
    }
}
