/*
 * Serves the PIS/COFINS tax records over WCF, forwarding add, update and the active and inactive
 * paged searches to the injected application service. No value is transformed on the way; each
 * result is awaited and returned as it comes. Each operation carries a Permissao attribute with
 * SecurityAction.Demand for the TribuPISCOFINS module: InserirAlterar for insert, Atualizar for
 * update and Visualizar for the searches.
 */
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Security;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall instancing gives each request its own object, so the single readonly field is set
    /// once in the constructor and then only read.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TributacaoPISCOFINSModuleService : ITributacaoPISCOFINSModuleService
    {
        private readonly ITributacaoPISCOFINSAppService _tributacaoPisCofinsAppService;

        public TributacaoPISCOFINSModuleService(ITributacaoPISCOFINSAppService tributacaoPisCofinsAppService)
        {
            _tributacaoPisCofinsAppService = tributacaoPisCofinsAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuPISCOFINS, Direito = Direito.InserirAlterar)]
        public async Task<TributacaoPisCofinsDto> AdicionarAsync(TributacaoPisCofinsDto tributacaoPisCofinsDto)
        {
            // Adding and updating take the same TributacaoPisCofinsDto type, and each returns the
            // DTO produced by the application layer.
            return await _tributacaoPisCofinsAppService.Adicionar(tributacaoPisCofinsDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuPISCOFINS, Direito = Direito.Atualizar)]
        public async Task<TributacaoPisCofinsDto> AtualizarAsync(TributacaoPisCofinsDto tributacaoPisCofinsDto)
        {
            return await _tributacaoPisCofinsAppService.Atualizar(tributacaoPisCofinsDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuPISCOFINS, Direito = Direito.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // Both searches return a PaginaEntityDto. Their page number and page size are short
            // values, so each is limited to 32767 at most.
            return await _tributacaoPisCofinsAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuPISCOFINS, Direito = Direito.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _tributacaoPisCofinsAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
