/*
 * Declares the mobile-facing operations on NF-e documents. Every method wraps its result in
 * ApiData, and all except ObterDanfe take an IUsuarioIdentity. The three read methods, ObterDanfe
 * and the two ObterNfe overloads, are synchronous; the rest return tasks.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface INotaFiscalEletronicaMobileAppService
    {
        /// <summary>
        /// Takes the parameters as a raw string. The overload on the next line takes a typed
        /// ParametrosCriarNotaFiscalEletronicaDto instead, and both return ApiData&lt;string&gt;.
        /// </summary>
        Task<ApiData<string>> GerarNfe(string parametros, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<string>> GerarNfe(ParametrosCriarNotaFiscalEletronicaDto parametros, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> EnviarEmailNfe(string documentoFiscalId, string email, IUsuarioIdentity usuarioIdentity);
        ApiData<DadosMovimentacaoMobileDto> ObterNfe(string id, IUsuarioIdentity usuarioIdentity);
        ApiData<string> ObterDanfe(string documentoFiscalId, bool pdf);
        Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterDadosNotaFiscalEletronicaMobile(string documentoFiscalId, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>> ObterDadosImpressao(string documentoFiscalId, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Finds the record by a long number plus a series string instead of a string id, and
        /// returns the same DadosMovimentacaoMobileDto wrapper as the other ObterNfe.
        /// </summary>
        ApiData<DadosMovimentacaoMobileDto> ObterNfe(long numeroNfe, string serie, IUsuarioIdentity usuarioIdentity);
    }
}
