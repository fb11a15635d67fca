/*
 * Exposes person-registration operations as a WCF service, forwarding each call to the injected
 * application service and returning its result unchanged. A fresh instance is built per call, and
 * the error-handler and protection attributes apply to every operation. Many operations also carry
 * a permission demand for module 10. Operations that act for the caller pass the current user
 * identity, or its company id, along with the request data, so the client never supplies that
 * context itself.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo {
    /// <summary>
    /// With PerCall instancing each request gets its own object, so the two fields never hold state
    /// across calls, and Multiple concurrency adds no locking.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class PessoaModuleService : IPessoaModuleService {
        /// <summary>
        /// Application-layer service that does the real work. Every operation here delegates to it
        /// without transforming the arguments or results.
        /// </summary>
        private readonly IPessoaAppService _pessoaAppService;
        /// <summary>
        /// Identity of the calling user. It is forwarded whole or as its company id wherever the
        /// application service needs to know who is acting.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies are stored exactly as received.
        /// </summary>
        public PessoaModuleService(IPessoaAppService pessoaAppService, IUsuarioIdentity usuarioIdentity) {
            _pessoaAppService = pessoaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Every permission demand in this class uses module 10. Adding carries right 2, updating
        /// and anonymizing carry right 3, and the read operations carry right 1.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 2)]
        public async Task<PessoaDto> AdicionarAsync(PessoaDto dto) {
            return await _pessoaAppService.Adicionar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 3)]
        public async Task<PessoaDto> AtualizarAsync(PessoaDto pessoaDto) {
            return await _pessoaAppService.Atualizar(pessoaDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa) {
            return await _pessoaAppService.PesquisarAtivos(pesquisa);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa) {
            return await _pessoaAppService.PesquisarInativos(pesquisa);
        }
        
        /// <summary>
        /// Carries no permission demand, unlike the search and lookup operations that need right 1.
        /// </summary>
        public async Task<PessoaDto> ObterDtoAsync() {
            return await _pessoaAppService.ObterDto();
        }

        /// <summary>
        /// Passes the whole identity object so the application service can read whatever user data
        /// it needs while updating the DTO.
        /// </summary>
        public async Task<PessoaDto> AtualizarDtoAsync(PessoaDto dto) {
            return await _pessoaAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public async Task<IEnumerable<PessoaDto>> PesquisarAtivosPorEnderecoPrincipalAsync(string informacao) {
            return await _pessoaAppService.PesquisarAtivosPorEnderecoPrincipal(informacao);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public ClienteDto ObterClienteDto(string pessoaReferencia) {
            return _pessoaAppService.ObterClienteDto(pessoaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public PessoaDto ObterPessoaPorId(string pessoaReferencia) {
            return _pessoaAppService.ObterPessoaPorId(pessoaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public PessoaDto ObterPessoaPorDocumento(string documento) {
            return _pessoaAppService.ObterPessoaPorDocumento(documento);
        }

        /// <summary>
        /// The company id comes from the caller's identity, not from a parameter, so the check
        /// always runs against the caller's own company for the given movement date.
        /// </summary>
        public bool VerificarUltimaEcfReducaoZEmpresa(System.DateTime dataMovimento) {
            return _pessoaAppService.VerificarUltimaEcfReducaoZEmpresa(dataMovimento, _usuarioIdentity.IdEmpresa);
        }

        public bool IsMatrizFilial() {
            return _pessoaAppService.IsMatrizFilial();
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebitoCliente(string pessoaReferencia) {
            return _pessoaAppService.ObterItensCreditoDebitoCliente(pessoaReferencia);
        }

        /// <summary>
        /// Carries no permission demand. The task completes with no result once the application
        /// service finishes.
        /// </summary>
        public async Task ZerarCreditosCliente(string pessoaReferencia) {
            await _pessoaAppService.ZerarCreditosCliente(pessoaReferencia);
        }

        public async Task AtualizarMovimentoContaCreditosCliente(string creditoReferencia) {
            await _pessoaAppService.AtualizarMovimentoContaCreditosCliente(creditoReferencia);
        }

        public async Task<ItemCreditoDebitoClienteDto> AdicionarItemCreditoCliente(ItemCreditoDebitoClienteDto dto) {
            // The identity is forwarded with the new credit item, and the item returned by the
            // application service goes back to the client.
            return await _pessoaAppService.AdicionarItemCreditoCliente(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Runs synchronously, unlike the neighbouring credit operations, and returns the generated
        /// receipt item directly.
        /// </summary>
        public ItemCreditoDebitoClienteDto GerarRecebimentoCreditoCliente(ItemCreditoDebitoClienteDto dto) {
            return _pessoaAppService.GerarRecebimentoCreditoCliente(dto, _usuarioIdentity);
        }

        public async Task CancelarParcelaCreditoCliente(string parcelaReferencia) {
            await _pessoaAppService.CancelarParcelaCreditoCliente(parcelaReferencia, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback(string pessoaReferencia) {
            return _pessoaAppService.ObterItensCreditoDebitoCashback(pessoaReferencia);
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 3)]
        public Task<PessoaDto> Anonimizar(string pessoaReferencia) {
            return _pessoaAppService.Anonimizar(pessoaReferencia, _usuarioIdentity);
        }

        /// <summary>
        /// The registration-type enum value is forwarded as received, and the active people of that
        /// type come back as a sequence.
        /// </summary>
        public async Task<IEnumerable<PessoaDto>> ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro tipoPessoaCadastro) {
            return await _pessoaAppService.ObterPessoasAtivasPorTipoCadastro(tipoPessoaCadastro);
        }

        public IEnumerable<PessoaDto> ObterPessoasReceptorasDoacaoCashBack() {
            return _pessoaAppService.ObterPessoasReceptorasDoacaoCashBack();
        }

        public async Task ZerarCashbackCliente(string pessoaReferencia) {
            await _pessoaAppService.ZerarCashbackCliente(pessoaReferencia);
        }

        public async Task AdicionarItemCashbackCliente(ItemCreditoDebitoCashbackDto dto) {
            await _pessoaAppService.AdicionarItemCashbackCliente(dto);
        }

        /// <summary>
        /// The credits collection and the person reference are forwarded unchanged. The updated
        /// person DTO comes back to the caller.
        /// </summary>
        public async Task<PessoaDto> AtualizarCreditosServicos(IEnumerable<CreditoServicoDto> creditos, string pessoaReferencia) {
            return await _pessoaAppService.AtualizarCreditosServicos(creditos, pessoaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public async Task<IEnumerable<AnexoPessoaDto>> ObterImagens(string pessoaReferencia) {
            return await _pessoaAppService.ObterImagens(pessoaReferencia);
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 10, Direito = 1)]
        public async Task<IEnumerable<AnexoPessoaDto>> ObterArquivos(string pessoaReferencia) {
            return await _pessoaAppService.ObterArquivos(pessoaReferencia);
        }

        /// <summary>
        /// Returns the application service's boolean directly. It carries no permission demand, so
        /// it can be called without the module-10 right.
        /// </summary>
        public bool VerificarDuplicidadeDocumento(string documento) {
            return _pessoaAppService.VerificarDuplicidadeDocumento(documento);
        }
    }
}
