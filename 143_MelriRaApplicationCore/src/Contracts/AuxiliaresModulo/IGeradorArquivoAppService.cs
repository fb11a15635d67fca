using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// Builds file lines from parameters of type TDto; TDto is contravariant, so a generator for a
    /// base type also serves derived types.
    /// </summary>
    public interface IGeradorArquivoAppService<in TDto>
    {
        /// <summary>
        /// Retorna as linhas a serem gravadas no arquivo
        /// </summary>
        Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivo(TDto parametrosGeracaoArquivoFiscal, IUsuarioIdentity usuarioIdentity);
    }
}
