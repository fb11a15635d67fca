/*
 * Exposes ObservacaoDadoAdicionalDto records over WCF by forwarding each operation to the injected
 * IObservacaoDadoAdicionalAppService and returning what it gives back. A new instance serves each
 * request under PerCall, so the app-service field is the only state. The operations demand
 * Permissao under Modulo 91, with Direito 1 for the searches, 2 for adding and for ObterDtoAsync,
 * and 3 for both updates. ObterObservacao is the only synchronous operation and has no Permissao
 * attribute.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ObservacaoDadoAdicionalModuleService :
        IObservacaoDadoAdicionalModuleService
    {

        private readonly IObservacaoDadoAdicionalAppService _observacaoDadoAdicionalAppService;

        public ObservacaoDadoAdicionalModuleService(IObservacaoDadoAdicionalAppService observacaoDadoAdicionalAppService)
        {
            _observacaoDadoAdicionalAppService = observacaoDadoAdicionalAppService;
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 91, Direito = 2)]
        public async Task<ObservacaoDadoAdicionalDto> AdicionarAsync(ObservacaoDadoAdicionalDto dto)
        {
            return await _observacaoDadoAdicionalAppService.Adicionar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 91, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _observacaoDadoAdicionalAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 91, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _observacaoDadoAdicionalAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 91, Direito = 3)]
        public async Task<ObservacaoDadoAdicionalDto> AtualizarAsync(ObservacaoDadoAdicionalDto dto)
        {
            return await _observacaoDadoAdicionalAppService.Atualizar(dto);
        }

        /// <summary>
        /// Forwards to PreencherDto, not Atualizar, and returns the DTO that the app service
        /// produces from the one passed in; it uses the same Direito 3 as AtualizarAsync.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 91, Direito = 3)]
        public async Task<ObservacaoDadoAdicionalDto> AtualizarDtoAsync(ObservacaoDadoAdicionalDto dto)
        {
            return await _observacaoDadoAdicionalAppService.PreencherDto(dto);
        }

        /// <summary>
        /// Takes no input and returns the DTO from ObterDto; it demands the same Direito 2 as
        /// AdicionarAsync.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 91, Direito = 2)]
        public async Task<ObservacaoDadoAdicionalDto> ObterDtoAsync()
        {
            return await _observacaoDadoAdicionalAppService.ObterDto();
        }

        /// <summary>
        /// Runs synchronously and returns the app service's result for referencia directly, without
        /// wrapping it in a task.
        /// </summary>
        public ObservacaoDadoAdicionalDto ObterObservacao( string referencia )
        {
            return _observacaoDadoAdicionalAppService.ObterObservacao(referencia);
        }
    }
}
