/*
 * Exposes management-reporting queries over WCF through eleven synchronous operations. Each takes
 * the same PesquisaDto filter and forwards it, with the caller's full identity, to the matching
 * method of the management application service. The results cover movements, movement items, chart
 * data, fuelling, accounts, payments, receipts, products and services, people, and electronic
 * transport documents. No method here declares a Permissao demand, and the class is marked
 * NoProtected.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall with UseSynchronizationContext = false: each call gets its own instance, and WCF
    /// does not post the call to a captured synchronization context.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class GestaoEmpresarialModuleService : IGestaoEmpresarialModuleService
    {
        /// <summary>
        /// Injected through the constructor; every query delegates to it.
        /// </summary>
        private readonly IGestaoEmpresarialAppService _gestaoEmpresarialAppService;
        /// <summary>
        /// Passed whole to every query, so the application service receives the full user context
        /// and not just IdEmpresa.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GestaoEmpresarialModuleService(IGestaoEmpresarialAppService gestaoEmpresarialAppService, IUsuarioIdentity usuarioIdentity)
        {
            _gestaoEmpresarialAppService = gestaoEmpresarialAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Same pattern as every method below: forward the filter and identity, and return the
        /// sequence as produced.
        /// </summary>
        public IEnumerable<MovimentacaoGestaoEmpresarialDto> ObterMovimentacoes(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterMovimentacoes(pesquisaDto, _usuarioIdentity);
        }

        public IEnumerable<ItemMovimentacaoDto> ObterItensMovimentacoes(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterItensMovimentacoes(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Returns chart-oriented MovimentacaoGraficoDto items from the same filter that
        /// ObterMovimentacoes uses.
        /// </summary>
        public IEnumerable<MovimentacaoGraficoDto> ObterMovimentacoesParaGraficos(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterMovimentacoesParaGraficos(pesquisaDto, _usuarioIdentity);
        }

        public IEnumerable<AbastecimentoResumoDto> ObterAbastecimentos(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterAbastecimentos(pesquisaDto, _usuarioIdentity);
        }

        public IEnumerable<ContaMovimentacaoDto> ObterContasMovimentacoes(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterContasMovimentacoes(pesquisaDto, _usuarioIdentity);
        }

        public IEnumerable<PagamentoGestaoEmpresarialDto> ObterPagamentos(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterPagamentos(pesquisaDto, _usuarioIdentity);
        }

        public IEnumerable<RecebimentoGestaoEmpresarialDto> ObterRecebimentos(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterRecebimentos(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// A single operation combining the payment and receipt shapes, distinct from
        /// ObterPagamentos and ObterRecebimentos.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> ObterPagamentosRecebimentos(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterPagamentosRecebimentos(pesquisaDto, _usuarioIdentity);
        }

        public IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicos(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterProdutosServicos(pesquisaDto, _usuarioIdentity);
        }

        public IEnumerable<PessoaResumoDto> ObterPessoas(PesquisaDto pesquisaDto)
        {
            return _gestaoEmpresarialAppService.ObterPessoas(pesquisaDto, _usuarioIdentity);
        }

        public IEnumerable<ConhecimentoTransporteEletronicoDto> ObterConhecimentosTransporteEletronico(PesquisaDto pesquisaDto)
        {
            // Forwards the filter and identity unchanged, like the other ten queries.
            return _gestaoEmpresarialAppService.ObterConhecimentosTransporteEletronico(pesquisaDto, _usuarioIdentity);
        }
    }
}
