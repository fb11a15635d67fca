/*
 * Implements IArquivoDocumentoFiscalEletronicoAppService with a CopiarXmls that does nothing with
 * the cnpj value and returns an already-completed task.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;

namespace TalriBex.Framework.AppServices.Default
{
    public class ArquivoDocumentoFiscalEletronicoDefaultAppService : IArquivoDocumentoFiscalEletronicoAppService
    {
        public Task CopiarXmls(string cnpj)
        {
            return Task.CompletedTask;
        }
    }
}
