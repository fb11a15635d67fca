/*
 * Declares Start and Stop plus two awaitable queries; credential generation returns Task of
 * object, so callers must cast its result, and the string list arrives asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Servidor.Infra.Interfaces
{
    public interface IZenrizoContabilService
    {
        void Start();
        void Stop();
        Task<object> GerarCredenciaisRotinaAsync(PessoaDto emitente, List<PessoaDto> contabilistas);
        Task<IEnumerable<string>> ObterCnaesValidos();
    }
}
