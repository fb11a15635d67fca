/*
 * Provides printer registration over WCF by awaiting the matching IImpressoraAppService call and
 * returning its result unchanged. The methods demand module 4, with right 2 for adding, 3 for
 * updating and 1 for the active and inactive searches. Each call gets a fresh instance through
 * PerCall. ApplicationErrorHandler is declared on the class, and nothing here catches exceptions
 * from the app service.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    ///     Implementação do serviço ImpressoraModuleService
    ///     Utiliza as classes de relacionamento entre dependências
    /// </summary>
    [ApplicationErrorHandler]
    [Protected]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ImpressoraModuleService : IImpressoraModuleService
    {
        private readonly IImpressoraAppService _impressoraAppService;

        public ImpressoraModuleService(IImpressoraAppService impressoraAppService)
        {
            _impressoraAppService = impressoraAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 4, Direito = 2)]
        public async Task<ImpressoraDto> AdicionarAsync(ImpressoraDto impressoraDto)
        {
            return await _impressoraAppService.Adicionar(impressoraDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 4, Direito = 3)]
        public async Task<ImpressoraDto> AtualizarAsync(ImpressoraDto impressoraDto)
        {
            return await _impressoraAppService.Atualizar(impressoraDto);
        }

        /// <summary>
        /// The search arguments pass straight through, and the returned PaginaEntityDto is whatever
        /// page the app service builds, with no filtering done in this layer.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 4, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _impressoraAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Mirrors PesquisarAtivosAsync with the same right value, calling PesquisarInativos
        /// instead.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 4, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _impressoraAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
