/*
 * Exposes production-order operations as a WCF service, forwarding each call to an
 * IOrdemProducaoAppService along with the caller's IUsuarioIdentity, only its NomeUsuario, or
 * nothing, as each app-service method requires. The class-level attributes set per-call
 * instancing, an application error handler and a Protected marker. Most operations also carry a
 * Permissao demand for module 102 with a Direito of 1, 2 or 3. App-service methods that already
 * return tasks are awaited directly, while synchronous ones are wrapped in Task.Factory.StartNew,
 * so every operation returns a Task.
 */
using System.ServiceModel;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
    /// <summary>
    /// PerCall makes WCF create a new instance, and so resolve new constructor dependencies, for
    /// every call, which keeps the readonly fields private to one request; ConcurrencyMode.Multiple
    /// therefore never exposes one instance to parallel calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class OrdemProducaoModuleService : IOrdemProducaoModuleService, IAdicionar<OrdemProducaoDto>, IAtualizar<OrdemProducaoDto>, IPesquisaAvancadaService
    {
        /// <summary>
        /// Application service that does all the real work; each operation here is one call on it.
        /// </summary>
        private readonly IOrdemProducaoAppService _ordemProducaoAppService;
        /// <summary>
        /// Identity of the calling user; most calls pass it whole, while both generation methods
        /// pass only NomeUsuario.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public OrdemProducaoModuleService(IOrdemProducaoAppService ordemProducaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _ordemProducaoAppService = ordemProducaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Direito 2 is demanded here and by both generation methods; Atualizar, AdicionarSituacao,
        /// Concluir and the Salvar operations demand 3, and the Pesquisar methods and the two
        /// Obter...Dto lookups demand 1.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 2)]
        public async Task<OrdemProducaoDto> AdicionarAsync(OrdemProducaoDto dto)
        {
            return await _ordemProducaoAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 3)]
        public async Task<OrdemProducaoDto> AtualizarAsync(OrdemProducaoDto dto)
        {
            return await _ordemProducaoAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 1)]
        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa)
        {
            return await _ordemProducaoAppService.Pesquisar(pesquisa, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _ordemProducaoAppService.PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Demands Direito 3 like the updates; only the history DTO is forwarded, without the
        /// caller's identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 3)]
        public async Task<OrdemProducaoDto> AdicionarSituacaoAsync(HistoricoIndustriaDto historicoIndustriaDto)
        {
            return await _ordemProducaoAppService.AdicionarSituacao(historicoIndustriaDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 3)]
        public async Task<OrdemProducaoDto> ConcluirAsync(OrdemProducaoDto ordemProducaoDto)
        {
            return await _ordemProducaoAppService.Concluir(ordemProducaoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 2)]
        public async Task<string> GerarOrdensProducaoAsync(string orcamentoIndustriaReferencia, bool gerarOrdemProducaoMateriaPrimaProduzida)
        {
            // GerarOrdensProducao is synchronous, so StartNew runs it on a thread-pool thread and
            // the resulting string is awaited; an exception thrown there surfaces from the await.
            return await Task.Factory.StartNew(() => _ordemProducaoAppService.GerarOrdensProducao(orcamentoIndustriaReferencia, gerarOrdemProducaoMateriaPrimaProduzida, _usuarioIdentity.NomeUsuario));
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 1)]
        public async Task<OrdemProducaoDto> ObterOrdemProducaoDtoAsync(string estoqueOrdemProducaoReferencia)
        {
            // The lookup by stock order reference is synchronous, so it is wrapped in StartNew
            // like the generation calls.
            return await Task.Factory.StartNew(() => _ordemProducaoAppService.ObterOrdemProducaoDto(estoqueOrdemProducaoReferencia));
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 3)]
        public async Task<OrdemProducaoDto> SalvarControleEtapaAsync(OrdemProducaoDto dto)
        {
            return await _ordemProducaoAppService.SalvarControleEtapa(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 1)]
        public async Task<OrdemDesmontagemDto> ObterOrdemDesmontagemDtoAsync(string ordemProducaoReferencia)
        {
            return await Task.Factory.StartNew(() => _ordemProducaoAppService.ObterOrdemDesmontagemDto(ordemProducaoReferencia));
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 3)]
        public async Task<OrdemProducaoDto> SalvarDesmontagemAsync(OrdemDesmontagemDto dto)
        {
            return await _ordemProducaoAppService.SalvarDesmontagem(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Carries no Permissao demand, so no module or right check is attached at method level;
        /// the caller's identity is still passed to the app service.
        /// </summary>
        public async Task<RastreabilidadeOrdemProducaoDto> ObterOrdemProducaoPorEstoqueReferenciaAsync(string estoqueReferencia, string produtoServicoId)
        {
            return await Task.Factory.StartNew(() => _ordemProducaoAppService.ObterOrdemProducaoPorEstoqueReferencia(estoqueReferencia, produtoServicoId, _usuarioIdentity));
        }

        [Permissao(SecurityAction.Demand, Modulo = 102, Direito = 2)]
        public async Task<string> GerarOrdensProducaoMovimentacaoAsync(string orcamentoIndustriaReferencia, bool gerarOrdemProducaoMateriaPrimaProduzida)
        {
            // Same shape as GerarOrdensProducaoAsync, with the same arguments and Direito 2, but
            // it calls GerarOrdensProducaoMovimentacao.
            return await Task.Factory.StartNew(() => _ordemProducaoAppService.GerarOrdensProducaoMovimentacao(orcamentoIndustriaReferencia, gerarOrdemProducaoMateriaPrimaProduzida, _usuarioIdentity.NomeUsuario));
        }
    }
}
