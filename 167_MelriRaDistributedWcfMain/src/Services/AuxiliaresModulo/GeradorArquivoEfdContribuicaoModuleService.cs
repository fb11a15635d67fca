/*
 * Exposes the GeradorArquivoEfdContribuicao file generator over WCF through two operations
 * delegated to the application service. One returns the company's stored generation parameters,
 * and the other turns a parameters DTO into the file's text lines using the caller's identity.
 * Both declare permissions on the GERADOR_ARQUIVO_EFD_CONTRIBUICAO module: reading parameters
 * needs VISUALIZAR, and producing lines needs EXPORTAR.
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
    /// One instance per call, so the injected fields are never shared between requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GeradorArquivoEfdContribuicaoModuleService : IGeradorArquivoEfdContribuicaoModuleService
    {
        private readonly IGeradorArquivoEfdContribuicaoAppService _geradorArquivoEfdContribuicaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GeradorArquivoEfdContribuicaoModuleService(IGeradorArquivoEfdContribuicaoAppService geradorArquivoEfdContribuicaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _geradorArquivoEfdContribuicaoAppService = geradorArquivoEfdContribuicaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_EFD_CONTRIBUICAO, Direito = Direito.EXPORTAR)]
        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivoAsync(GeradorArquivoEfdContribuicaoDto parametrosGeracaoArquivo)
        {
            // Takes the same DTO type that ObterParametrosArquivoEfdContribuicaoDto returns, so a
            // client can adjust those parameters and send them back here. The awaited result is
            // returned unchanged.
            return await _geradorArquivoEfdContribuicaoAppService.ObterLinhasParaGeracaoDoArquivo(parametrosGeracaoArquivo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_EFD_CONTRIBUICAO, Direito = Direito.VISUALIZAR)]
        public GeradorArquivoEfdContribuicaoDto ObterParametrosArquivoEfdContribuicaoDto()
        {
            // Only the company id is passed, so the parameters depend on the company rather than
            // on the user.
            return _geradorArquivoEfdContribuicaoAppService.ObterParametrosArquivoEfdContribuicaoDto(_usuarioIdentity.IdEmpresa);
        }
    }
}
