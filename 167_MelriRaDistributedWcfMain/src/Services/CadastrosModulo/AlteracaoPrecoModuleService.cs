/*
 * Exposes AlteracaoPrecoDto operations over WCF. Each operation passes a permission demand, hands
 * its argument straight to the injected application service and returns that service's result
 * unchanged. Under PerCall instancing every request gets a new instance, so the single field
 * carries no state from one call to the next.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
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
    public class AlteracaoPrecoModuleService : IAlteracaoPrecoModuleService
    {
        /// <summary>
        /// Set only in the constructor and read by every operation, so a null value here would fail
        /// every call with a NullReferenceException.
        /// </summary>
        private readonly IAlteracaoPrecoAppService _alteracaoPrecoAppService;

        public AlteracaoPrecoModuleService(IAlteracaoPrecoAppService alteracaoPrecoAppService)
        {
            _alteracaoPrecoAppService = alteracaoPrecoAppService;
        }

        /// <summary>
        /// All three operations demand module 26 and differ only in the right they require: Editar
        /// here, then Adicionar and Pesquisar below.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 26, Direito = (int)IdsDireitos.Editar)]
        public async Task<AlteracaoPrecoDto> AtualizarAsync(AlteracaoPrecoDto calculoPrecoVendaDto) =>
            await _alteracaoPrecoAppService.Atualizar(calculoPrecoVendaDto);

        [Permissao(SecurityAction.Demand, Modulo = 26, Direito = (int)IdsDireitos.Adicionar)]
        public async Task<AlteracaoPrecoDto> AdicionarAsync(AlteracaoPrecoDto calculoPrecoVendaDto) =>
            await _alteracaoPrecoAppService.Adicionar(calculoPrecoVendaDto);

        [Permissao(SecurityAction.Demand, Modulo = 26, Direito = (int)IdsDireitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto) =>
            await _alteracaoPrecoAppService.Pesquisar(pesquisaDto);
    }

}
