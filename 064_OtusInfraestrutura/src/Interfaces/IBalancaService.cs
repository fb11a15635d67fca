/*
 * Scale contract: reads weight asynchronously into ResultadoBalanca, tests a given
 * ConfiguracaoBalanca, and starts or ends communication.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.Services;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IBalancaService
    {
        int ObterTimeOut();
        Task<ResultadoBalanca> LerPeso();
        /// <summary>
        /// isAutoAtendimento is false when omitted.
        /// </summary>
        void Inicializar(bool isAutoAtendimento = false);
        Task<ResultadoBalanca> TestarComunicacao(ConfiguracaoBalanca balanca);
        void TerminarComunicacao();
    }
}
