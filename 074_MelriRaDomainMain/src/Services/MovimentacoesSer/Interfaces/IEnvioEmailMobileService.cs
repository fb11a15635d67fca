/*
 * Declares asynchronous e-mail sending; each method returns a Task for callers to await. One
 * overload targets a record by id and company, the other a fiscal document by id. Both carry
 * boleto data as a single string pair.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IEnvioEmailMobileService
    {
        /// <summary>
        /// paginasAnexasDavOs defaults to null, so extra DevExpress pages are attached only when
        /// given.
        /// </summary>
        Task EnviarEmail(string emailDestinatario, string id, string idEmpresa, KeyValuePair<string, string> dadosBoletos, PageList paginasAnexasDavOs = null);
        Task EnviarEmailDocumentoFiscal(string emailDestinatario, string idDocumentoFiscal, KeyValuePair<string, string> dadosBoletos);
    }
}
