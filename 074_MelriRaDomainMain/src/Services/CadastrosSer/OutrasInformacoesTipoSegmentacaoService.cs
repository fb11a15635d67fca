/*
 * Builds a summary for one segmentation type by loading it from its reference and attaching four
 * installment queries: receivables and payables, each split into pending and settled. Each query
 * first finds the people in that segmentation, then fetches active installments belonging to those
 * people. The service keeps only the injected read repositories and holds no state between calls.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    [DoNotVirtualize]
    public class OutrasInformacoesTipoSegmentacaoService : IOutrasInformacoesTipoSegmentacaoService
    {
        private readonly IRepositoryRead<TipoSegmentacao> _tipoSegmentacaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;

        /// <summary>
        /// The four read repositories come only through this constructor and are stored unchanged.
        /// </summary>
        public OutrasInformacoesTipoSegmentacaoService(IPessoaRepositoryRead pessoaRepositoryRead,
                                                       IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
                                                       IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead,
                                                       IRepositoryRead<TipoSegmentacao> tipoSegmentacaoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _tipoSegmentacaoRepositoryRead = tipoSegmentacaoRepositoryRead;
        }

        public TipoSegmentacaoOutrasInformacoes ObterOutrasInformacoes(string tipoSegmentacaoReferencia)
        {
            // The string reference is parsed into an id for the lookup, and the loaded type goes
            // straight to Criar.
            TipoSegmentacao tipoSegmentacao = _tipoSegmentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(tipoSegmentacaoReferencia));
            TipoSegmentacaoOutrasInformacoes tipoSegmentacaoOutrasInformacoes = TipoSegmentacaoOutrasInformacoes.Criar(tipoSegmentacao);

            // The lookups are passed as lambdas rather than results, so none of the four queries
            // runs here. Each runs only if the receiving method invokes it, and each captures the
            // original string reference, not the parsed id.
            return tipoSegmentacaoOutrasInformacoes
                    .ComFinanceiroRecebimentos(() => ObterFinanceiroRecebimentosEmAberto(tipoSegmentacaoReferencia), () => ObterFinanceiroRecebimentosQuitados(tipoSegmentacaoReferencia))
                    .ComFinanceiroPagamentos(() => ObterFinanceiroPagamentosEmAberto(tipoSegmentacaoReferencia), () => ObterFinanceiroPagamentosQuitados(tipoSegmentacaoReferencia));
        }

        /// <summary>
        /// The specification is built inside out. Ativo limits results to active installments,
        /// PorPessoas narrows them to the given person ids, and PorSituacaoPendente adds the
        /// pending condition, so a result must meet all three. This result is converted to a list
        /// before it is returned, while the other three queries return what Find gives.
        /// </summary>
        private IEnumerable<ParcelaRecebimento> ObterFinanceiroRecebimentosEmAberto(string segmentacaoReferencia)
        {
            var pessoasSpec = PessoaSpecifications.PorSegmentacao(segmentacaoReferencia);
            IEnumerable<Pessoa> pessoas = _pessoaRepositoryRead.Find(pessoasSpec);

            return _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente(
                ParcelaRecebimentoSpecifications.PorPessoas(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoas.Select(x => x.Id)))).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Repeats the person lookup on every call and uses PorSituacaoQuitada instead of the
        /// pending filter.
        /// </summary>
        private IEnumerable<ParcelaRecebimento> ObterFinanceiroRecebimentosQuitados(string segmentacaoReferencia)
        {
            var pessoasSpec = PessoaSpecifications.PorSegmentacao(segmentacaoReferencia);
            IEnumerable<Pessoa> pessoas = _pessoaRepositoryRead.Find(pessoasSpec);

            return _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                ParcelaRecebimentoSpecifications.PorPessoas(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoas.Select(x => x.Id))));
        }

        /// <summary>
        /// The payable counterpart of the settled receivables query: active payment installments of
        /// the segmentation's people, in the settled situation.
        /// </summary>
        private IEnumerable<ParcelaPagamento> ObterFinanceiroPagamentosQuitados(string segmentacaoReferencia)
        {
            var pessoasSpec = PessoaSpecifications.PorSegmentacao(segmentacaoReferencia);
            IEnumerable<Pessoa> pessoas = _pessoaRepositoryRead.Find(pessoasSpec);

            return _parcelaPagamentoRepositoryRead.Find(ParcelaPagamentoSpecifications.PorSituacaoQuitada(
                ParcelaPagamentoSpecifications.PorPessoas(EntitySpecification<ParcelaPagamento>.Ativo(), pessoas.Select(x => x.Id))));

        }
        /// <summary>
        /// For example, if the segmentation matches people A and B, only the active, pending
        /// payment installments of A or B are returned.
        /// </summary>
        private IEnumerable<ParcelaPagamento> ObterFinanceiroPagamentosEmAberto(string segmentacaoReferencia)
        {
            var pessoasSpec = PessoaSpecifications.PorSegmentacao(segmentacaoReferencia);
            IEnumerable<Pessoa> pessoas = _pessoaRepositoryRead.Find(pessoasSpec);

            return _parcelaPagamentoRepositoryRead.Find(ParcelaPagamentoSpecifications.PorSituacaoPendente(
                ParcelaPagamentoSpecifications.PorPessoas(EntitySpecification<ParcelaPagamento>.Ativo(), pessoas.Select(x => x.Id))));
        }
    }
}
