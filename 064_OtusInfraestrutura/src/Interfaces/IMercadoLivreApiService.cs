/*
 * Declares a disposable client for a web API. It authenticates from a code and offers GET, POST
 * and PUT calls that return a T, a stream download, an XML upload, a delete and token-state
 * queries. Every protected call and the stream download take a caller-supplied Action parameter
 * named tokenInvalidoAction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IMercadoLivreApiService : IDisposable
    {
        Task AutenticarAsync(string code);
        Task<T> GetUnprotectedAsync<T>(string endpoint, IEnumerable<KeyValuePair<string, string>> @params = null);
        Task<T> GetProtectedAsync<T>(string endpoint, IEnumerable<KeyValuePair<string, string>> @params, Action tokenInvalidoAction);
        Task<System.IO.Stream> GetEtiquetaAsync(string endpoint, IEnumerable<KeyValuePair<string, string>> @params, Action tokenInvalidoAction);
        Task<T> PostProtectedAsync<T>(string endpoint, object obj, IEnumerable<KeyValuePair<string, string>> @params, Action tokenInvalidoAction);
        Task<T> PutProtectedAsync<T>(string endpoint, object obj, IEnumerable<KeyValuePair<string, string>> @params, Action tokenInvalidoAction);
        Task<T> GetFromMercadoPagoAsync<T>(string endpoint, IEnumerable<KeyValuePair<string, string>> @params);
        Task PostXmlAsync(string endpoint, string xmlContent, string fileName);
        Task DeleteAsync(string endpoint);
        Task RevalidarAsync();
        void LimparToken();
        bool IsTokenValido { get; }
        bool PossuiToken { get; }
        string GetSellerId();
    }
}
