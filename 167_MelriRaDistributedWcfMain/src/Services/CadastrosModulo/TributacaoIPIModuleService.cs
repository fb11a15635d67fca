/*
 * Serves the IPI tax records over WCF, passing add, update and the two paged searches to the
 * injected IPI application service and returning whatever it returns. Every operation carries a
 * Permissao attribute with SecurityAction.Demand for the TribuIPI module, and each one names its
 * own right. Insert needs InserirAlterar, update needs Atualizar, and both searches need
 * Visualizar.
 */
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Security;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// Because of InstanceContextMode.PerCall, each request gets its own instance and its own copy
    /// of the injected field, so concurrent calls do not touch a common instance.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TributacaoIPIModuleService : ITributacaoIPIModuleService
    {
        private readonly ITributacaoIPIAppService _tributacaoIpiAppService;

        public TributacaoIPIModuleService(ITributacaoIPIAppService tributacaoIpiAppService)
        {
            _tributacaoIpiAppService = tributacaoIpiAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuIPI, Direito = Direito.InserirAlterar)]
        public async Task<TributacaoIpiDto> AdicionarAsync(TributacaoIpiDto tributacaoIpiDto)
        {
            return await _tributacaoIpiAppService.Adicionar(tributacaoIpiDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuIPI, Direito = Direito.Atualizar)]
        public async Task<TributacaoIpiDto> AtualizarAsync(TributacaoIpiDto tributacaoIpiDto)
        {
            return await _tributacaoIpiAppService.Atualizar(tributacaoIpiDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuIPI, Direito = Direito.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The active and inactive searches differ only in the application method they call.
            // The informacao filter, the short page number and the short page size are forwarded
            // in the same order.
            return await _tributacaoIpiAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuIPI, Direito = Direito.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _tributacaoIpiAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
