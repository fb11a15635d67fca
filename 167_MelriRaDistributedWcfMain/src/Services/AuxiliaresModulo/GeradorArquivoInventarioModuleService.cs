/*
 * Exposes inventory-file generation over WCF by forwarding to the inventory application service.
 * It passes the caller's identity to build the file, or only the company id to read the generation
 * parameters. Building the file declares the EXPORTAR right and reading parameters declares
 * VISUALIZAR, both on GERADOR_ARQUIVO_INVENTARIO. The class is marked NoProtected rather than
 * Protected.
 */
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
    /// UseSynchronizationContext = false lets WCF run calls without posting them to a captured
    /// synchronization context; PerCall still gives each call its own instance.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class GeradorArquivoInventarioModuleService : IGeradorArquivoInventarioModuleService
    {
        private readonly IGeradorArquivoInventarioAppService _geradorArquivoInventarioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GeradorArquivoInventarioModuleService(IGeradorArquivoInventarioAppService geradorArquivoInventarioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _geradorArquivoInventarioAppService = geradorArquivoInventarioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_INVENTARIO, Direito = Direito.EXPORTAR)]
        public async Task<InventarioDto> ObterArquivoAsync(GeradorArquivoInventarioDto parametrosGeracaoArquivo, bool deveAtualizarParametrosArquivoInventario = true)
        {
            // The flag is forwarded unchanged to ObterArquivo together with the full identity.
            return await _geradorArquivoInventarioAppService.ObterArquivo(parametrosGeracaoArquivo, _usuarioIdentity, deveAtualizarParametrosArquivoInventario);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_INVENTARIO, Direito = Direito.VISUALIZAR)]
        public GeradorArquivoInventarioDto ObterParametrosArquivoInventarioDto()
        {
            // Synchronous; only the company id scopes the returned parameters.
            return _geradorArquivoInventarioAppService.ObterParametrosArquivoInventarioDto(_usuarioIdentity.IdEmpresa);
        }
    }
}
