/*
 * Contract for writing a string payload into a named collection under an id, asynchronously.
 */
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ISincronizacaoAppService
    {
        Task ReplaceOne(string collectionName, string id, string data);
        Task Sincronizar(string colecao, string id, string dados);
    }
}
