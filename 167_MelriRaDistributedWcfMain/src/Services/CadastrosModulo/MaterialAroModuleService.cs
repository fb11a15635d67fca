/*
 * Publishes two MaterialAro operations over WCF, adding and listing, and each forwards straight to
 * IMaterialAroAppService with no caller identity involved. Each method is tagged with the
 * MaterialAro module and the Materialado right it requires: Incluir for adding and ConsultarE for
 * listing.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.MateriaisAro;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using Direitos = MelriRa.Infrastructure.Crosscutting.Constants.Direitos;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// A new instance per request means the single field below is the only state and is never
    /// shared between calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MaterialAroModuleService : IMaterialAroModuleService
    {
        private readonly IMaterialAroAppService _materialAroAppService;

        public MaterialAroModuleService(IMaterialAroAppService materialAroAppService)
        {
            _materialAroAppService = materialAroAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.MaterialAro, Direito = (int)Direitos.Materialado.Incluir)]
        public async Task<MaterialAroDto> AdicionarAsync(MaterialAroDto materialAroDto)
        {
            return await _materialAroAppService.Adicionar(materialAroDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.MaterialAro, Direito = (int)Direitos.Materialado.ConsultarE)]
        public IEnumerable<MaterialAroDto> ObterMateriaisAro()
        {
            // Synchronous, returning the application service's sequence as is; if that sequence is
            // lazy, it is enumerated only when WCF serializes the reply.
            return _materialAroAppService.ObterMateriaisAro();
        }
    }
}
