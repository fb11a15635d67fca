/*
 * Declares one awaitable operation that takes a serial string and a cnpj string.
 */
using System.Threading.Tasks;

namespace Servidor.Infra.Interfaces
{
    public interface IValidacaoDemonstracaoRevendaService
    {
        Task ProcessarArquivoDemonstracaoRevendaAsync(string serial, string cnpj);
    }
}
