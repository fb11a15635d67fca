/*
 * Declares one asynchronous operation, CopiarXmls, that takes a cnpj string and returns no value.
 */
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IArquivoDocumentoFiscalEletronicoAppService
    {
        Task CopiarXmls(string cnpj);
    }
}
