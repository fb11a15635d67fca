/*
 * Turns a set of movements into per-card-administrator credit and debit totals and adds them to
 * the shared accounting export file held by ArquivoEfphBuilder.GetInstance(). CriarRegistro78
 * first keeps completed sales of a few document types. It then collects card amounts from two
 * places: transaction details on card payment items, and card installments on movements that have
 * no payment list. Both streams are merged by administrator reference, and each total becomes a
 * Registro78 with a nested Registro79 for the looked-up person. The caller runs Criar, then
 * ComMovimentacoes, then CriarRegistro78.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders

{
    public class Registro78Builder
    {
        /// <summary>
        /// Holds the credit and debit totals for one administrator reference. It is used both for
        /// partial results from each source and for the merged result.
        /// </summary>
        public struct DadosVendasCartao
        {
            public DadosVendasCartao(decimal valorCredito, decimal valorDebito, string administradoraReferencia)
            {
                ValorCredito = valorCredito;
                ValorDebito = valorDebito;
                AdministradoraReferencia = administradoraReferencia;
            }

            public decimal ValorCredito { get; }
            public decimal ValorDebito { get; }
            public string AdministradoraReferencia { get; }
        }

        #region Construtores

        private Registro78Builder()
        {

        }

        private Registro78Builder(IEnumerable<Movimentacao> movimentacoes)
        {
            Movimentacoes = movimentacoes;
        }

        #endregion

        #region Atributos

        /// <summary>
        /// Must be set before CriarRegistro78, because the first Where over a null sequence throws.
        /// </summary>
        public virtual IEnumerable<Movimentacao> Movimentacoes { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns a new builder holding the same sequence reference; the movements themselves are
        /// not copied.
        /// </summary>
        protected virtual Registro78Builder Build()
        {
            return new Registro78Builder(Movimentacoes);
        }

        public static Registro78Builder Criar()
        {
            return new Registro78Builder();
        }

        /// <summary>
        /// Sets the sequence on this instance as well as on the returned one, so CriarRegistro78
        /// works on either.
        /// </summary>
        public virtual Registro78Builder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            Movimentacoes = movimentacoes;

            return Build();
        }

        /// <summary>
        /// Returns without touching the export file when no movement qualifies or no card amounts
        /// are found; otherwise ComRegistros78 is called once with the whole list.
        /// </summary>
        public virtual void CriarRegistro78()
        {
            var movimentacoesTratadas = MovimentacoesVendasVistaCartao();

            if (!movimentacoesTratadas.Any())
                return;

            // An administrator can appear in both sources and several times in each, so the
            // concatenation may repeat references until they are grouped below.
            var cartoesDebitoCredito = DebitoCredito(movimentacoesTratadas)
                .Concat(PagamentosRecebimentosDebitoCredito(movimentacoesTratadas));

            if (!cartoesDebitoCredito.Any())
                return;

            // Example: reference A with credit 100 from DebitoCredito, plus credit 50 and debit 30
            // from installments, merges into one record with credit 150 and debit 30. The person
            // lookup runs once per merged reference.
            var registro78 = (from cartao in AgruparCartaoPorAdministradoraReferencia(cartoesDebitoCredito)
                select new
                {
                    dadosVendasCartao = cartao,
                    pessoa = ArquivoEfphBuilder.GetInstance().ActionObterPessoaPorId(cartao.AdministradoraReferencia)
                }).Select(a => Registro78
                .Criar()
                .ComTotalOperacoesCredito(a.dadosVendasCartao.ValorCredito)
                .ComTotalOperacoesDebito(a.dadosVendasCartao.ValorDebito)
                .ComRegistro79(Registro79Builder.Criar().ComPessoa(a.pessoa).CriarRegistro79()))
                .ToList();

            ArquivoEfphBuilder.GetInstance().Arquivo()
                .ComRegistros78(registro78);
        }

        /// <summary>
        /// Keeps completed movements that HelperObject.IsExactlyObject matches to one of the listed
        /// sale types. Union drops duplicates, so a movement matched by two filters is counted
        /// once.
        /// </summary>
        private IEnumerable<Movimentacao> MovimentacoesVendasVistaCartao()
        {
            var movimentacoesConcluidas = Movimentacoes
                .Where(a => a.Situacao is Concluido);

            var movimentacoesCupomFiscal = movimentacoesConcluidas
                .Where(c => HelperObject.IsExactlyObject<CupomFiscal>(c));

            var movimentacoesCupomFiscalEletronico = movimentacoesConcluidas
                .Where(c => HelperObject.IsExactlyObject<CupomFiscalEletronico>(c));

            var movimentacoesNotaFiscalConsumidorEletronica = movimentacoesConcluidas
                .Where(c => HelperObject.IsExactlyObject<NotaFiscalConsumidorEletronica>(c));

            var movimentacoesRegistroVenda = movimentacoesConcluidas
                .Where(c => HelperObject.IsExactlyObject<RegistroVenda>(c));

            // Only accepts outgoing electronic invoices whose NaturezaOperacao and
            // FinalidadeEmissaoNfe codes are both 1.
            var movimentacoesNotaVendaVisitaCartao = movimentacoesConcluidas
                .Where(x => HelperObject.IsExactlyObject<NotaFiscalEletronicaSaida>(x) &&
                            ((NotaFiscalEletronicaSaida) x).NaturezaOperacao.Codigo == 1 &&
                            ((NotaFiscalEletronicaSaida) x).FinalidadeEmissaoNfe.Codigo == 1);

            return movimentacoesCupomFiscal
                .Union(movimentacoesCupomFiscalEletronico)
                .Union(movimentacoesNotaFiscalConsumidorEletronica)
                .Union(movimentacoesRegistroVenda)
                .Union(movimentacoesNotaVendaVisitaCartao);
        }

        /// <summary>
        /// Flattens every card payment item's InformacoesTransacaoRelatorio; a null Pagamentos
        /// counts as empty. The grouping key includes Debito, so each group is all debit or all
        /// credit. As a result, one of its two sums is always 0: debit transactions of 20 and 15
        /// for reference B give credit 0 and debit 35.
        /// </summary>
        private IEnumerable<DadosVendasCartao> DebitoCredito(IEnumerable<Movimentacao> movimentacoes)
        {
            var movimentacoesPagamento = movimentacoes.OfType<IMovimentacaoPagamento>();

            var registroSaidaVendasVistaCartao = HelperIEnumerable.ToListEmptyWhenNull(
                (from  movimentacao in movimentacoesPagamento
                       from  pagamentos in HelperIEnumerable.ToListEmptyWhenNull(movimentacao.Pagamentos).OfType<IItemPagamentoCartao>()
                       from  pagamento in pagamentos.InformacoesTransacaoRelatorio
                       select pagamento)
                .GroupBy(x => new { x.Debito, x.AdministradoraReferencia })
                .Select(group => new DadosVendasCartao(
                    group.Where(transacao => !transacao.Debito).Sum(x => x.Valor),
                    group.Where(transacao => transacao.Debito).Sum(x => x.Valor),
                    group.Key.AdministradoraReferencia)));

            return registroSaidaVendasVistaCartao;
        }

        /// <summary>
        /// Skips movements of the four banking types listed. It also skips any movement whose
        /// Pagamentos list is non-empty, leaving those to DebitoCredito. From the rest, it takes
        /// installments whose EspeciePagamento is EspeciePagamentoCartao.
        /// </summary>
        private IEnumerable<DadosVendasCartao> PagamentosRecebimentosDebitoCredito(IEnumerable<Movimentacao> movimentacoes)
        {
            var pagamentosRecebimento =
                HelperIEnumerable.ToListEmptyWhenNull(
                    (from parcela in movimentacoes
                        .Where(x =>
                        {
                            if (x.Tipo == TipoMovimentacao.CartaoAntecipado
                                || x.Tipo == TipoMovimentacao.DepositoBancario
                                || x.Tipo == TipoMovimentacao.TransferenciaBancaria
                                || x.Tipo == TipoMovimentacao.SaqueBancario)
                                return false;

                            var movimentacaoPagamento = HelperObject.To<IMovimentacaoPagamento>(x);

                            return !(movimentacaoPagamento != null &&
                                     HelperIEnumerable.ToListEmptyWhenNull(movimentacaoPagamento.Pagamentos).Any());
                        })
                        .OfType<IMovimentacaoPagamentoRecebimento>()
                        .SelectMany(x => x.PagamentoRecebimento.Parcelas)
                    where parcela.EspeciePagamento as EspeciePagamentoCartao != null
                    select parcela)
                .GroupBy(x => ((EspeciePagamentoCartao) x.EspeciePagamento).AdministradoraReferencia)
                .Select(group => new DadosVendasCartao(
                    group.Where(parcela =>
                        ((EspeciePagamentoCartao) parcela.EspeciePagamento).TipoCartao == TipoCartao.Credito)
                        .Sum(x => x.Valor),
                    group.Where(parcela =>
                        ((EspeciePagamentoCartao) parcela.EspeciePagamento).TipoCartao == TipoCartao.Debito)
                        .Sum(x => x.Valor),
                    group.Key)));

            return pagamentosRecebimento;
        }

        /// <summary>
        /// Collapses repeated references into one entry by summing credit and debit separately.
        /// </summary>
        private IEnumerable<DadosVendasCartao> AgruparCartaoPorAdministradoraReferencia(
            IEnumerable<DadosVendasCartao> cartoes)
        {
            return HelperIEnumerable.ToListEmptyWhenNull(cartoes
                .GroupBy(pagamento => pagamento.AdministradoraReferencia)
                .Select(pagamentos =>
                    new DadosVendasCartao(pagamentos.Sum(cartao => cartao.ValorCredito),
                        pagamentos.Sum(cartao => cartao.ValorDebito), pagamentos.Key)));
        }

        #endregion
    }
}
