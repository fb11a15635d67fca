/*
 * Gathers a summary for one person: the person record, their accumulated product stock history,
 * and their receivable and payable instalments split into pending and settled. Each instalment
 * query composes specifications in the same order: active entities, then narrowed to the person,
 * then to one status. Everything is keyed by the same reference string, which is parsed into an id
 * only for the person lookup.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.FinanceirosSer
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "")]
    [DoNotVirtualize]
    public class OutrasInformacoesService : IOutrasInformacoesService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IEstoqueQuantidadeRepositoryRead _estoqueQuantidadeRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;

        /// <summary>
        /// Dependencies are stored as given, with no null checks, so a missing one only fails when
        /// ObterOutrasInformacoes reaches it.
        /// </summary>
        public OutrasInformacoesService(IPessoaRepositoryRead pessoaRepositoryRead, IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead, IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead, IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
        }

        /// <summary>
        /// The person and stock history are fetched here, while the four instalment queries are
        /// passed on as delegates, so when or whether they run is decided by
        /// PessoaOutrasInformacoes. Each builder call takes the pending query first, then the
        /// settled one.
        /// </summary>
        public PessoaOutrasInformacoes ObterOutrasInformacoes(string pessoaReferencia)
        {
            return PessoaOutrasInformacoes.Criar(_pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pessoaReferencia)))
                .ComHistoricoAcumuladoProduto(_estoqueQuantidadeRepositoryRead.ObterEstoqueAcumuladoProduto(pessoaReferencia))
                .ComFinanceiroRecebimentos(() => ReceberPendentes(pessoaReferencia), () => ReceberQuitados(pessoaReferencia))
                .ComFinanceiroPagamentos(() => PagarPendentes(pessoaReferencia), () => PagarQuitados(pessoaReferencia));
        }
        /// <summary>
        /// Only this query goes through ToListEmptyWhenNull, giving a materialised list that is
        /// empty rather than null; the other three return whatever Find yields.
        /// </summary>
        private IEnumerable<ParcelaRecebimento> ReceberPendentes(string pessoaReferencia)
        {
            return _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorPessoa(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoaReferencia))).ToListEmptyWhenNull();
        }
        private IEnumerable<ParcelaRecebimento> ReceberQuitados(string pessoaReferencia)
        {
            // Same filter chain as the pending query, ending in the settled-status specification
            // instead.
            return _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoQuitada(ParcelaRecebimentoSpecifications.PorPessoa(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoaReferencia)));
        }
        private IEnumerable<ParcelaPagamento> PagarQuitados(string pessoaReferencia)
        {
            return _parcelaPagamentoRepositoryRead.Find(ParcelaPagamentoSpecifications.PorSituacaoQuitada(ParcelaPagamentoSpecifications.PorPessoa(EntitySpecification<ParcelaPagamento>.Ativo(), pessoaReferencia)));
        }
        /// <summary>
        /// Pending payables: active, belonging to the person and in pending status; paired with
        /// PagarQuitados in the payments builder.
        /// </summary>
        private IEnumerable<ParcelaPagamento> PagarPendentes(string pessoaReferencia)
        {
            return _parcelaPagamentoRepositoryRead.Find(ParcelaPagamentoSpecifications.PorSituacaoPendente(ParcelaPagamentoSpecifications.PorPessoa(EntitySpecification<ParcelaPagamento>.Ativo(), pessoaReferencia)));
        }
    }
}
