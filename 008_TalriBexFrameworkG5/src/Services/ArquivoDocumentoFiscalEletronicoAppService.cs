/*
 * Passes a request to copy XML files for a CNPJ straight through to the service layer and adds no
 * logic of its own.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class ArquivoDocumentoFiscalEletronicoAppService : IArquivoDocumentoFiscalEletronicoAppService
    {
        private readonly IArquivoDocumentoFiscalEletronicoService _arquivoDocumentoFiscalEletronicoService;

        public ArquivoDocumentoFiscalEletronicoAppService(
            IArquivoDocumentoFiscalEletronicoService arquivoDocumentoFiscalEletronicoService)
        {
            _arquivoDocumentoFiscalEletronicoService = arquivoDocumentoFiscalEletronicoService;
        }

        /// <summary>
        /// The cnpj string is forwarded unchanged and unchecked, and any exception from the service
        /// surfaces through the awaited task.
        /// </summary>
        public async Task CopiarXmls(string cnpj)
        {
            await _arquivoDocumentoFiscalEletronicoService.CopiarXmls(cnpj);
        }
    }
}
