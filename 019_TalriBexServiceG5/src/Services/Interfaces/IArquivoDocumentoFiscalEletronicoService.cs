/*
 * Contract for copying XML files asynchronously for a given CNPJ.
 */
namespace TalriBex.ServiceG5.Services.Interfaces
{
    using System.Threading.Tasks;

    public interface IArquivoDocumentoFiscalEletronicoService
    {
        Task CopiarXmls(string cnpj);
    }
}
