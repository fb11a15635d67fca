/*
 * Contract for asynchronously fetching the list of email model configurations as
 * ConfiguracaoDeEmail records.
 */
using TalriBex.ServiceG5.Objects.GerenciadorDeEmail;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IEmailModeloService
    {
        Task<IEnumerable<ConfiguracaoDeEmail>> ObterListaEmailModelos();
    }
}
