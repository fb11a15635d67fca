/*
 * Models a payable installment: it stores boleto and Pix payment codes, rebuilds split or reversed
 * installments as new payable ones, and turns its latest history entry into an account movement.
 * Quitar checks that the installment is pending, appends a settled entry built from the last
 * pending one, stamps the settlement date and raises an event. ObterMovimentoContaQuitada then
 * reads that settled entry to produce a debit, while ObterMovimentoContaEstornada reads a reversal
 * entry to produce a credit flagged as a reversal. Boleto codes are also added to the search
 * information.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos
{
    [CollectionName("Pagamentos")]
    public partial class ParcelaPagamento : Parcela
    {
        public ParcelaPagamento()
        {
        }

        /// <summary>
        /// Compares calendar days only, so an installment due at 10:00 and issued at 18:00 on the
        /// same day counts as paid on the spot.
        /// </summary>
        public override bool AVista
        {
            get
            {
                var vencimento = Vencimento.Date;
                return vencimento.Equals(DataEmissao.Date);
            }
        }

        public virtual string LinhaDigitavelBoleto { get; protected set; }
        public virtual string CodigoBarrasBoleto { get; protected set; }
        public virtual string PixCopiaECola { get; protected set; }

        /// <summary>
        /// Both inputs are first reduced to digits. If the barcode ends up empty it is derived from
        /// the typed line, and if the typed line ends up empty it is derived from the barcode, so
        /// passing either one fills both.
        /// </summary>
        public virtual void SetarBoleto(string linhaDigitavelBoleto, string codigoBarrasBoleto = null)
        {
            this.LinhaDigitavelBoleto = CodigoBoleto.SomenteNumeros(linhaDigitavelBoleto);
            this.CodigoBarrasBoleto = CodigoBoleto.SomenteNumeros(codigoBarrasBoleto);

            if (string.IsNullOrEmpty(this.CodigoBarrasBoleto))
                this.CodigoBarrasBoleto = CodigoBoleto.ObterCodigoBarras(this.LinhaDigitavelBoleto);

            if (string.IsNullOrEmpty(this.LinhaDigitavelBoleto))
                this.LinhaDigitavelBoleto = CodigoBoleto.ObterLinhaDigitavel(this.CodigoBarrasBoleto);

            // Adds the codes to the search information as soon as they are set.
            // AdicionarInformacoesPesquisa adds them again alongside the base entries.
            this.AdicionarInformacaoPesquisa(this.LinhaDigitavelBoleto);
            this.AdicionarInformacaoPesquisa(this.CodigoBarrasBoleto);
        }

        public virtual void SetarPixCopiaECola(string pixCopiaECola)
        {
            this.PixCopiaECola = CodigoPix.Normalizar(pixCopiaECola);
        }

        /// <summary>
        /// Extends the base search entries with the boleto codes only. The Pix code is not added.
        /// </summary>
        protected override void AdicionarInformacoesPesquisa()
        {
            base.AdicionarInformacoesPesquisa();

            this.AdicionarInformacaoPesquisa(this.LinhaDigitavelBoleto);
            this.AdicionarInformacaoPesquisa(this.CodigoBarrasBoleto);
        }

        /// <summary>
        /// Builds the installment for the unpaid remainder of a partial settlement. Its value is
        /// the settlement's difference and its due date is the next-installment date.
        /// Classification comes from the pending entry, and no boleto or Pix code is passed on.
        /// </summary>
        protected override Parcela CriarParcelaParcial(HistoricoPendente parcelaPendente, QuitacaoParcelas quitacao, int ordem)
        {
            return new ParcelaPagamento(ordem, this.Descricao, this.Documento, this.Pessoa, quitacao.VencimentoProximaParcela, this.DataEmissao,
                                        quitacao.ValorDiferenca, parcelaPendente.EspeciePagamento, parcelaPendente.PlanoConta, parcelaPendente.CentroCusto, parcelaPendente.Conta, quitacao.NomeUsuario,
                                        quitacao.Empresa, this.Observacao, this.Referencia);
        }
        
        /// <summary>
        /// Recreates the installment after a reversal, keeping order, due date and document. The
        /// value comes from the history entry's reversal amount, and the boleto and Pix codes are
        /// carried over.
        /// </summary>
        protected override Parcela CriarParcela(Historico historico, string nomeUsuario)
        {
            return new ParcelaPagamento(this.Ordem, this.Descricao, this.Documento, this.Pessoa, this.Vencimento, this.DataEmissao,
                historico.ObterValorEstorno(), historico.EspeciePagamento, historico.PlanoConta, historico.CentroCusto, historico.Conta, nomeUsuario, historico.Empresa,
                                        this.Observacao, this.Referencia, this.LinhaDigitavelBoleto, this.CodigoBarrasBoleto, this.PixCopiaECola);
        }

        public override MovimentoConta ObterMovimentoContaQuitada()
        {
            // The debit's amount, date and accounting codes all come from this latest entry. The
            // assertion below requires the installment to be in the Quitada state.
            var historico = this.Historico.LastOrDefault() as HistoricoQuitado;

            AssertionConcern.AssertArgumentTrue(this.Situacao is Quitada, Messages.exception_Parcela_Invalida_MovimentoConta);

            var descricao = this.AVista ? "Pagamento à vista:" : "Pagamento parcela";

            // A payment leaves the account, so the movement carries a debit of the settled entry's
            // value, dated at its settlement date.
            return MovimentoContaPagamentoFactory.Init()
                .SetarCentroCustoCodigo(historico.CentroCustoCodigoUnico)
                .SetarContaReferencia(historico.ContaReferencia)
                .SetarDescricao(string.Format("{0} {1} {2}", descricao, this.Descricao, this.ToDocumentoOrdem))
                .SetarDataHoraCompetencia(historico.DataQuitacao)
                .SetarDocumento(this.ToDocumentoOrdem)
                .SetarEmpresaReferencia(historico.EmpresaReferencia)
                .SetarPessoaReferencia(this.Pessoa.Id)
                .SetarEspecie(this.EspeciePagamento.Descricao)
                .SetarPlanoContaCodigo(historico.PlanoContaCodigoUnico)
                .SetarCreditoDebito(DebitoFactory.Init().SetarValor(historico.Valor).Criar())
                .SetarParcelaReferencia(this.Id).Criar();
        }

        public override MovimentoConta ObterMovimentoContaEstornada(bool utilizarDataQuitacaoParaEstorno)
        {
            AssertionConcern.AssertArgumentTrue(this.Situacao is Estornada, Messages.exception_Parcela_Invalida_MovimentoConta);

            var historico = this.Historico.LastOrDefault() as HistoricoEstornado;

            // When true, the reversal is dated at the most recent settlement instead of the
            // reversal entry. For example, settled on the 5th and reversed on the 20th, the
            // movement is dated the 5th.
            var dataQuitacao = utilizarDataQuitacaoParaEstorno ? 
                this.Historico.OfType<HistoricoQuitado>().LastOrDefault().DataQuitacao : 
                historico.Data;

            // Mirrors the settlement movement with a credit of the same entry's value, marked as a
            // reversal.
            return MovimentoContaPagamentoFactory.Init()
                .SetarCentroCustoCodigo(historico.CentroCustoCodigoUnico)
                .SetarContaReferencia(historico.ContaReferencia)
                .SetarDescricao(string.Format("Estorno de pagamento do documento: {0} {1}", this.Descricao, this.ToDocumentoOrdem))
                .SetarDataHoraCompetencia(dataQuitacao)
                .SetarDocumento(this.ToDocumentoOrdem)
                .SetarEspecie(this.EspeciePagamento.Descricao)
                .SetarPessoaReferencia(this.Pessoa.Id)
                .SetarEmpresaReferencia(historico.EmpresaReferencia)
                .SetarPlanoContaCodigo(historico.PlanoContaCodigoUnico)
                .SetarCreditoDebito(CreditoFactory.Init().SetarValor(historico.Valor).Criar())
                .SetarIsEstorno(true)
                .SetarParcelaReferencia(this.Id).Criar();
        }

        public override void Quitar(Quitacao quitacao)
        {
            AssertionConcern.AssertArgumentTrue(this.Situacao is Pendente, Messages.exception_Parcela_Invalida_Quitacao);

            // The settled entry is built from the latest pending entry, which supplies the
            // classification of the payment.
            var historico = new HistoricoQuitado(this.Historico.LastOrDefault() as HistoricoPendente, quitacao);

            historico.SetarData(quitacao.Data);

            this.AdicionarHistorico(historico);

            this.DataQuitacao = quitacao.Data;

            // Raised only after the history and settlement date are updated, so handlers see the
            // installment already settled.
            DomainEvent.Raise<DepoisQuitarParcelaEvent>(new DepoisQuitarParcelaEvent(this, null));
        }
    }
}
