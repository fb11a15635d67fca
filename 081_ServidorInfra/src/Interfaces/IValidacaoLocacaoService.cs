/*
 * Declares asynchronous processing and synchronous monitoring, both keyed by the same serial
 * string.
 */
using MelriRa.Distributed.Wcf.Main.ServicoWcfRequisicoes;
using System.Threading.Tasks;

namespace Servidor.Infra.Interfaces
{
    public interface IValidacaoLocacaoService
    {
        Task ProcessarArquivoLocacaoAsync(string serial);
        void Monitorar(string serial);
    }
}
