/*
 * Chooses which product lookup service to build for the logged company. Criar awaits an IMendes
 * client-status query for the company's CNPJ, then checks for a configured Parametriza token, and
 * otherwise falls back to the plain Zenrizo lookup. The factory holds no state: callers obtain it
 * through Init and then await Criar, which builds a new service on each call.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ProdutosServicos.Services
{
    public class ConsultaProdutoServiceFactory
    {
        /// <summary>
        /// Private so that instances come only from Init.
        /// </summary>
        private ConsultaProdutoServiceFactory()
        {
            
        }

        public static ConsultaProdutoServiceFactory Init()
        {
            return new ConsultaProdutoServiceFactory();
        }

        /// <summary>
        /// Order sets precedence: a successful IMendes status wins over a configured Parametriza
        /// token, and the plain Zenrizo lookup is the fallback.
        /// </summary>
        public async Task<IConsultaProdutoService> Criar()
        {
            if (await VerificarIMendes())
            {
                return new ConsultaProdutoZenrizoIMendesService();
            }

            if (VerificarParametriza())
            {
                return new ConsultaProdutoZenrizoParametrizaService();
            }

            return new ConsultaProdutoZenrizoService();
        }

        private async Task<bool> VerificarIMendes()
        {
            var result = false;
            // Any exception, such as a failed request or no logged company, is swallowed and
            // leaves result false, so Criar moves on to the Parametriza check instead of failing.
            try
            {
                var apiIMendesService = new ApiIMendesService(DadosSistema.ObterProxy());

                var statusCliente = await apiIMendesService.GetAsync<MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente.StatusCliente>(
                    MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.IMendesGetStatusCliente.Criar().ComCnpj(DadosSistema.EmpresaLogada.CpfCnpj));

                // A null status counts the same as an unsuccessful one.
                result = HelperObject.IsNotNull(statusCliente) && statusCliente.sucesso;
            }
            catch (System.Exception)
            {
                // Não faz nada
            }

            return result;
        }

        private static bool VerificarParametriza()
        {
            // Only the token's presence is checked, not its validity.
            return !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.TokenParametrizaSoft.Valor);
        }
    }
}
