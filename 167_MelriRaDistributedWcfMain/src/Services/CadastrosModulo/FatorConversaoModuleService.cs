/*
 * Exposes FatorConversaoDto operations over WCF. Each method checks a permission demand on module
 * 1, then forwards its argument directly to the injected application service and awaits its
 * result. PerCall instancing creates a fresh object per request, so the one field is never shared
 * across concurrent calls.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class FatorConversaoModuleService : IFatorConversaoModuleService
    {
        /// <summary>
        /// The only field; written once in the constructor and read by all four operations.
        /// </summary>
        private readonly IFatorConversaoAppService _fatorConversaoAppService;

        public FatorConversaoModuleService(IFatorConversaoAppService fatorConversaoAppService)
        {
            _fatorConversaoAppService = fatorConversaoAppService;
        }

        /// <summary>
        /// Adding demands Adicionar and updating demands Editar, while both the active and the
        /// inactive search need only Pesquisar.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 1, Direito = (int)IdsDireitos.Adicionar)]
        public async Task<FatorConversaoDto> AdicionarAsync(FatorConversaoDto fatorConversaoDto) =>
            await _fatorConversaoAppService.Adicionar(fatorConversaoDto);

        [Permissao(SecurityAction.Demand, Modulo = 1, Direito = (int)IdsDireitos.Editar)]
        public async Task<FatorConversaoDto> AtualizarAsync(FatorConversaoDto fatorConversaoDto) =>
            await _fatorConversaoAppService.Atualizar(fatorConversaoDto);

        /// <summary>
        /// Search text and paging values are forwarded without validation, so a null informacao or
        /// a non-positive pagina or tamanho reaches PesquisarAtivos as given.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 1, Direito = (int)IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho) =>
            await _fatorConversaoAppService.PesquisarAtivos(informacao, pagina, tamanho);

        [Permissao(SecurityAction.Demand, Modulo = 1, Direito = (int)IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho) =>
            await _fatorConversaoAppService.PesquisarInativos(informacao, pagina, tamanho);
    }
}
