/*
 * Exposes the GeradorArquivoSpedFiscal file generator over WCF through two delegating operations.
 * One reads the company's stored parameters with VISUALIZAR, and the other produces the file's
 * text lines from a parameters DTO and the caller's identity with EXPORTAR, both on
 * GERADOR_ARQUIVO_SPED_FISCAL.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// A new instance per call, so the fields below carry only the current request's identity and
    /// service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GeradorArquivoSpedFiscalModuleService : IGeradorArquivoSpedFiscalModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGeradorArquivoSpedFiscalAppService _arquivoSpedFiscalAppService;

        /// <summary>
        /// Takes the identity first, matching the field order, unlike the sibling services that
        /// take the app service first.
        /// </summary>
        public GeradorArquivoSpedFiscalModuleService(IUsuarioIdentity usuarioIdentity,
            IGeradorArquivoSpedFiscalAppService arquivoSpedFiscalAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _arquivoSpedFiscalAppService = arquivoSpedFiscalAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_SPED_FISCAL, Direito = Direito.EXPORTAR)]
        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivoAsync(GeradorArquivoSpedFiscalDto parametrosGeracaoArquivo)
        {
            // Awaits the app service and returns its lines unchanged.
            return await _arquivoSpedFiscalAppService.ObterLinhasParaGeracaoDoArquivo(parametrosGeracaoArquivo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_SPED_FISCAL, Direito = Direito.VISUALIZAR)]
        public GeradorArquivoSpedFiscalDto ObterParametrosArquivoSpedFiscalDto()
        {
            // Depends only on the company id.
            return _arquivoSpedFiscalAppService.ObterParametrosArquivoSpedFiscalDto(_usuarioIdentity.IdEmpresa);
        }
    }
}
