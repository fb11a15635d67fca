/*
 * Exposes account-movement operations for the cash-flow module as a WCF service, and each
 * operation hands its arguments to the injected application service and returns that service's
 * result. Before a body runs, every operation carries a Permissao demand on the FluxoCaixa module
 * naming the right it needs. Most calls also pass the current user's identity along, so the
 * application layer can act on that user's behalf. The service holds no state of its own beyond
 * its two injected dependencies.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    /// <summary>
    /// PerCall gives each operation a fresh instance, so Multiple concurrency never lets two calls
    /// share these fields. ApplicationErrorHandler and Protected are applied to the whole service,
    /// above the per-method demands.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MovimentoContaModuleService : IMovimentoContaModuleService
    {
        /// <summary>
        /// Does the real work for every operation; the methods here only forward arguments to it.
        /// </summary>
        private readonly IMovimentoContaAppService _movimentoContaAppService;
        /// <summary>
        /// Passed with most calls so the application layer knows who is acting; ObterDto,
        /// AtualizarDtoAsync, ObterImagens and ObterArquivos do not pass it.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies arrive through the constructor, so whatever hosts the service must be
        /// able to supply them.
        /// </summary>
        public MovimentoContaModuleService(IMovimentoContaAppService movimentoContaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _movimentoContaAppService = movimentoContaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Creating a movement needs the Incluir right; the stored DTO comes back to the caller.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Incluir)]
        public async Task<MovimentoContaDto> AdicionarAsync(MovimentoContaDto dto)
        {
            var movimentoContaDto = await _movimentoContaAppService.Adicionar(dto, _usuarioIdentity);
            return movimentoContaDto;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Alterar)]
        public async Task<MovimentoContaDto> AtualizarAsync(MovimentoContaDto dto)
        {
            var movimentoContaDto = await _movimentoContaAppService.Atualizar(dto, _usuarioIdentity);
            return movimentoContaDto;
        }

        /// <summary>
        /// Gated by Incluir rather than Acessar, so only users allowed to create movements can
        /// fetch this DTO.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Incluir)]
        public async Task<MovimentoContaDto> ObterDto()
        {
            var movimentoContaDto = await _movimentoContaAppService.ObterDto();
            return movimentoContaDto;
        }

        /// <summary>
        /// The account balances come back for the given start and end dates of the current user.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Acessar)]
        public async Task<IEnumerable<ContaMovimentacaoDto>> ObterSaldo(DateTime dataInicial, DateTime dataFinal)
        {
            var resultado = await _movimentoContaAppService.ObterSaldo(dataInicial, dataFinal, _usuarioIdentity);
            return resultado;
        }

        /// <summary>
        /// Takes the same date range as ObterSaldo, but asks the application service for the
        /// consolidated figures instead.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Acessar)]
        public async Task<IEnumerable<ContaMovimentacaoDto>> ObterSaldoConsolidado(DateTime dataInicial, DateTime dataFinal)
        {
            var resultado = await _movimentoContaAppService.ObterSaldoConsolidado(dataInicial, dataFinal, _usuarioIdentity);
            return resultado;
        }

        /// <summary>
        /// The whole batch of statement movements goes in one call and comes back as the saved
        /// entries.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Incluir)]
        public async Task<IEnumerable<MovimentoContaDto>> SalvarMovimentosContaExtrato(IEnumerable<MovimentoContaDto> movimentosConta)
        {
            var resultado = await _movimentoContaAppService.SalvarMovimentosContaExtrato(movimentosConta, _usuarioIdentity);
            return resultado;
        }

        /// <summary>
        /// Looks up one movement by document, account reference, amount and date, scoped to the
        /// current user.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Acessar)]
        public async Task<MovimentoContaDto> ObterPorDocumentoContaReferenciaData(string documento, string contaReferencia, decimal valor, DateTime data)
        {
            var resultado = await _movimentoContaAppService.ObterPorDocumentoContaReferenciaData(documento, contaReferencia, valor, data, _usuarioIdentity);
            return resultado;
        }

        /// <summary>
        /// Reversing an entry demands Excluir, and nothing is returned to the caller.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Excluir)]
        public void EstornarLancamento(string id)
        {
            _movimentoContaAppService.EstornarLancamento(id, _usuarioIdentity);
        }

        /// <summary>
        /// Despite its name this calls PreencherDto, not Atualizar, and sends no user identity with
        /// the DTO.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Alterar)]
        public async Task<MovimentoContaDto> AtualizarDtoAsync(MovimentoContaDto dto)
        {
            var movimentoContaDto = await _movimentoContaAppService.PreencherDto(dto);
            return movimentoContaDto;
        }

        /// <summary>
        /// Images and files for a movement are both looked up by the same reference string.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Acessar)]
        public async Task<IEnumerable<AnexoMovimentoContaDto>> ObterImagens(string movimentoReferencia)
        {
            var imagens = await _movimentoContaAppService.ObterImagens(movimentoReferencia);
            return imagens;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Acessar)]
        public async Task<IEnumerable<AnexoMovimentoContaDto>> ObterArquivos(string movimentoReferencia)
        {
            var arquivos = await _movimentoContaAppService.ObterArquivos(movimentoReferencia);
            return arquivos;
        }

        /// <summary>
        /// The observacao argument is optional and defaults to null, and reconciling and
        /// unreconciling both need the Alterar right.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Alterar)]
        public void Conciliar(string id, string observacao = null)
        {
            _movimentoContaAppService.Conciliar(id, _usuarioIdentity, observacao);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulos.FluxoCaixa, Direito = Direitos.Alterar)]
        public void Desconciliar(string id, string observacao = null)
        {
            _movimentoContaAppService.Desconciliar(id, _usuarioIdentity, observacao);
        }
    }
}
