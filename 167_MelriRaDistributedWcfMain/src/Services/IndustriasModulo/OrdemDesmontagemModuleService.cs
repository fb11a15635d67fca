/*
 * Exposes disassembly production orders as a WCF service. Every operation demands a permission in
 * module 165, then forwards its input, usually together with the current user's identity, to the
 * application service that holds the real logic. The write operations (add, update, status entry,
 * conclude, save disassembly) return the resulting order DTO, and the searches return a page of
 * entities. Two lookups by reference wrap a synchronous app-service call in a task. No state is
 * kept between calls, and the two injected dependencies are only read.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
    /// <summary>
    /// A new instance is created for each call, so the injected identity belongs to the current
    /// request and is never shared between concurrent requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class OrdemDesmontagemModuleService : IOrdemDesmontagemModuleService
    {
        private readonly IOrdemDesmontagemAppService _ordemDesmontagemAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public OrdemDesmontagemModuleService(IOrdemDesmontagemAppService ordemDesmontagemAppService, IUsuarioIdentity usuarioIdentity)
        {
            _ordemDesmontagemAppService = ordemDesmontagemAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Each operation demands a right within module 165, and operations with the same Direito
        /// value require the same right. For example, both searches and both reference lookups use
        /// 1.
        /// </summary>
        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 2)]
        public async Task<OrdemProducaoDesmontagemDto> AdicionarAsync(OrdemProducaoDesmontagemDto dto)
        {
           return await _ordemDesmontagemAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 3)]
        public async Task<OrdemProducaoDesmontagemDto> AtualizarAsync(OrdemProducaoDesmontagemDto dto)
        {
            return await _ordemDesmontagemAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 1)]
        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa)
        {
            return await _ordemDesmontagemAppService.Pesquisar(pesquisa, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _ordemDesmontagemAppService.PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Only the history record is forwarded; the order DTO that comes back is the one the app
        /// service returns.
        /// </summary>
        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 3)]
        public async Task<OrdemProducaoDesmontagemDto> AdicionarSituacaoAsync(HistoricoIndustriaDto historicoIndustriaDto)
        {
            return await _ordemDesmontagemAppService.AdicionarSituacao(historicoIndustriaDto);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 3)]
        public async Task<OrdemProducaoDesmontagemDto> ConcluirAsync(OrdemProducaoDesmontagemDto ordemProducaoDto)
        {
            return await _ordemDesmontagemAppService.Concluir(ordemProducaoDto, _usuarioIdentity);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 1)]
        public async Task<OrdemDeDesmontagemDto> ObterOrdemDesmontagemDtoAsync(string ordemProducaoReferencia)
        {
            // The app-service call returns the DTO directly, so StartNew runs it as a task to fit
            // the async signature. The lambda captures the reference string and the injected
            // identity.
            return await Task.Factory.StartNew(() => _ordemDesmontagemAppService.ObterOrdemDesmontagemDto(ordemProducaoReferencia, _usuarioIdentity));
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 3)]
        public async Task<OrdemProducaoDesmontagemDto> SalvarDesmontagemAsync(OrdemDeDesmontagemDto dto)
        {
            return await _ordemDesmontagemAppService.SalvarDesmontagem(dto, _usuarioIdentity);
        }
        
        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 165, Direito = 1)]
        public async Task<DesmontagemRelatorioDto> ObterDesmontagem(string ordemDesmontagemReferencia)
        {
            // Follows the same pattern as ObterOrdemDesmontagemDtoAsync and returns report data
            // for the given disassembly reference.
            return await Task.Factory.StartNew(() => _ordemDesmontagemAppService.ObterDesmontagem(ordemDesmontagemReferencia, _usuarioIdentity));
        }
    }
}
