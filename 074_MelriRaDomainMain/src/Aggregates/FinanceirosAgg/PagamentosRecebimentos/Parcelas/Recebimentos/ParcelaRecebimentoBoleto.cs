/*
 * Models a receivable installment collected by boleto. The bank-slip settings come from the
 * account on the latest history entry, and they drive the daily interest, the fine and whether the
 * slip goes out through DePagar. The Boleto property rebuilds the slip from the current state each
 * time it is read. That slip is used both to format the nosso número and to validate the
 * installment before it becomes pending. Lifecycle steps raise domain events for effectivation,
 * DePagar write-off after an account change, and due-date changes, so that handlers outside this
 * class can act on them.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos
{
    public partial class ParcelaRecebimentoBoleto : ParcelaRecebimento
    {
        /// <summary>
        /// Null when there is no history entry or when the latest entry's account is not an
        /// AgenciaBoleto.
        /// </summary>
        public virtual AgenciaBoleto AgenciaBoleto
        {
            get
            {
                var historico = this.Historico.LastOrDefault();
                return historico?.Conta as AgenciaBoleto;
            }
        }

        /// <summary>
        /// The monthly percentage is turned into a daily fraction: with Valor 300 and
        /// PercentualJuroMensal 3, the result is 300 * (3 / 30 / 100) = 0.30. It is zero unless the
        /// installment is Pendente and has an agency.
        /// </summary>
        public virtual decimal ValorJurosMoraBoleto
        {
            get
            {
                return (!(this.Situacao is Pendente) || !AgenciaBoleto.IsNotNull()) ? decimal.Zero :
                    this.Valor * ((AgenciaBoleto.PercentualJuroMensal / 30) / 100);
            }
        }

        /// <summary>
        /// The fine is a flat percentage of Valor: with Valor 300 and PercentualMulta 2, the result
        /// is 6. It is zero under the same conditions as the interest.
        /// </summary>
        public virtual decimal ValorMultaBoleto
        {
            get
            {
                return (!(this.Situacao is Pendente) || !AgenciaBoleto.IsNotNull()) ? decimal.Zero :
                    this.Valor * (AgenciaBoleto.PercentualMulta / 100);
            }
        }

        public virtual string NossoNumero { get; protected set; }
        public virtual string NossoNumeroFormatado { get; protected set; }

        public virtual bool PossuiNossoNumeroGerado
        {
            // Trimming zeros means a padded value like "000" counts as not generated, while "0012"
            // counts as generated.
            get { return !NossoNumero.IsNullOrEmpty() && NossoNumero.Trim().Trim('0').Length > 0; }
        }

        /// <summary>
        /// An existing IdDePagar wins outright. If an agency exists and a nosso número is already
        /// generated, the answer is false. Otherwise the answer is true only when the agency's
        /// transmission type description is "DePagar". A missing agency or transmission type gives
        /// false.
        /// </summary>
        public virtual bool EmitirPorDePagar
        {
            get
            {
                if (!IdDePagar.IsNullOrEmpty())
                    return true;
                var agencia = this.AgenciaBoleto as AgenciaBoleto;
                if (agencia != null)
                {
                    if (this.PossuiNossoNumeroGerado)
                        return false;
                }
                var disponivelParaEmissaoPorDePagar = (agencia == null || agencia.TipoTransmissao == null) ? null :
                    agencia.TipoTransmissao.Descricao;
                return disponivelParaEmissaoPorDePagar == "DePagar";
            }
        }

        public virtual IPessoaBoletoProxy PessoaBoleto { get; protected set; }
        public virtual IPessoaBoletoProxy EmpresaBoleto { get; protected set; }

        /// <summary>
        /// Built fresh on every read from the current fields. It needs a non-null AgenciaBoleto and
        /// at least one history entry, because it reads ContaBoletoProxy and the last entry's Data
        /// directly.
        /// </summary>
        private IBoletoProxy Boleto
        {
            get
            {
                return FluentFactory<BoletoProxyFactory>.Init()
                    .SetarCedente(this.EmpresaBoleto)
                    .SetarSacado(this.PessoaBoleto)
                    .SetarContaBoleto(this.AgenciaBoleto.ContaBoletoProxy)
                    .SetarDataEfetivacao(this.Historico.LastOrDefault().Data)
                    .SetarDataInclusao(this.DataInclusao)
                    .SetarDataVencimento(this.Vencimento)
                    .SetarDataEmissao(this.DataEmissao)
                    .SetarIdentificacaoTituloNaEmpresa(this.Id.ToString())
                    .SetarValor(this.Valor)
                    .SetarValorJurosMora(this.ValorJurosMoraBoleto)
                    .SetarValorMulta(this.ValorMultaBoleto)
                    .SetarDocumento(this.Documento)
                    .SetarOrdem(this.Ordem)
                    .SetarNossoNumero(this.NossoNumero)
                    .Criar();
            }
        }

        public virtual void AdicionarInformacaoPesquisaParcela(string info)
        {
            this.AdicionarInformacaoPesquisa(info);
        }

        /// <summary>
        /// Stores the sequence as its decimal string and then derives the formatted form through
        /// SetarNossoNumero.
        /// </summary>
        public virtual void GerarNossoNumero(long sequenciaNossoNumero)
        {
            SetarNossoNumero(sequenciaNossoNumero.ToString());
        }

        public virtual void SetarNossoNumero(string nossoNumero)
        {
            this.NossoNumero = nossoNumero;
            // Formatting runs after assignment because the Boleto built for formatting reads
            // NossoNumero.
            GerarNossoNumeroFormatado();
        }

        public virtual void GerarNossoNumeroFormatado()
        {
            // When NossoNumero is null or empty, NossoNumeroFormatado keeps whatever value it had
            // before.
            if (!string.IsNullOrEmpty(NossoNumero))
                NossoNumeroFormatado = BoletoService.ObterNossoNumeroFormatado(Boleto);
        }

        /// <summary>
        /// Sets both values as given without building a slip or calling BoletoService, so the two
        /// are not checked against each other.
        /// </summary>
        public virtual void SetarNossoNumeroNossoNumeroFormatado(string nossoNumero, string nossoNumeroFormatado)
        {
            this.NossoNumero = nossoNumero;
            this.NossoNumeroFormatado = nossoNumeroFormatado;
        }

        protected override HistoricoPendente CriarParcelaPendente(HistoricoAguardando parcelaAguardando,
            string nomeUsuario, bool emitidaPdvOffline = false)
        {
            // The slip is validated before the event is raised and before both numbers are added
            // as search information, and then the base transition runs. The emitidaPdvOffline
            // argument is ignored and false is always passed to the base.
            BoletoService.Validar(this.Boleto);
            DomainEvent.Raise(new AntesDeAdicionarParcelasDomainEvent(this));
            this.AdicionarInformacaoPesquisa(this.NossoNumero);
            this.AdicionarInformacaoPesquisa(this.NossoNumeroFormatado);
            return base.CriarParcelaPendente(parcelaAguardando, nomeUsuario, false);
        }

        /// <summary>
        /// The remainder installment starts with an empty nosso número, so it needs its own
        /// generated number. It carries the difference value, the next due date and the same
        /// IdDePagar.
        /// </summary>
        protected override Parcela CriarParcelaParcial(HistoricoPendente parcelaPendente, QuitacaoParcelas quitacao, int ordem)
        {
            return new ParcelaRecebimentoBoleto(string.Empty, ordem, this.Descricao, this.Documento, this.Pessoa,
                    this.DataEmissao, quitacao.VencimentoProximaParcela, quitacao.ValorDiferenca, parcelaPendente.EspeciePagamento, parcelaPendente.PlanoConta, parcelaPendente.CentroCusto, parcelaPendente.Conta,
                    quitacao.NomeUsuario, quitacao.Empresa, this.Juro, this.Multa, this.Referencia, this.Observacao,
                    this.ContratoReferenciaFaturaFiscal, this.MovimentacaoReferenciaFaturaFiscal, this.IdDePagar);
        }

        protected override Parcela CriarParcela(Historico historico, string nomeUsuario)
        {
            // The reversal copy keeps this installment's nosso número and IdDePagar and takes its
            // value from the history entry's reversal amount.
            return new ParcelaRecebimentoBoleto(this.NossoNumero, ordem: this.Ordem,
                descricao: this.Descricao,
                documento: this.Documento,
                pessoa: base.Pessoa,
                dataEmissao: this.DataEmissao,
                vencimento: this.Vencimento,
                valor: historico.ObterValorEstorno(),
                especiePagamento: historico.EspeciePagamento,
                planoConta: historico.PlanoConta,
                centroCusto: historico.CentroCusto,
                conta: historico.Conta,
                nomeUsuario: nomeUsuario,
                empresa: historico.Empresa,
                juro: this.Juro,
                multa: this.Multa,
                referencia: this.Referencia,
                observacao: this.Observacao,
                contratoReferenciaFaturaFiscal: this.ContratoReferenciaFaturaFiscal,
                movimentacaoReferenciaFaturaFiscal: this.MovimentacaoReferenciaFaturaFiscal,
                idDePagar: this.IdDePagar);
        }

        public override void Efetivar(string nomeUsuario, string observacao = null,
            bool emitidaPdvOffline = false, bool editado = false,
            bool parcelaCartaoCarteiraDigital = false)
        {
            // The offline flag is forced to false and parcelaCartaoCarteiraDigital is not passed
            // on. The event is raised only after the base effectivation has run, with this
            // installment as its only element.
            base.Efetivar(nomeUsuario, observacao, emitidaPdvOffline: false, editado: editado);
            DomainEvent.Raise(new EfetivouParcelasRecebimentoBoletoEvent(new[] { this }));
        }

        public virtual void SolicitarBaixaDePagarPorTrocaDeConta(string idDePagarAnterior)
        {
            // Without a previous DePagar id there is nothing to write off, so no event is raised.
            if (idDePagarAnterior.IsNullOrEmpty())
                return;
            DomainEvent.Raise(new BaixarBoletoDePagarPorTrocaDeContaEvent(this, idDePagarAnterior));
        }

        public virtual void SolicitarAlteracaoVencimentoDePagar(DateTime vencimentoAnterior)
        {
            // The event is raised only for a pending, active installment that has an IdDePagar and
            // whose due date changed by date part. For example, a change from the 10th to the 15th
            // raises it, while a change of time on the same day does not. A previous value of
            // DateTime.MinValue also suppresses the event.
            if (!(this.Situacao is Pendente))
                return;
            if (!this.IdDePagar.IsNullOrEmpty() && this.Ativo && vencimentoAnterior.Date != this.Vencimento.Date)
            {
                if (vencimentoAnterior == DateTime.MinValue)
                    return;
                DomainEvent.Raise(new AlterarVencimentoBoletoDePagarEvent(this));
            }
        }

        public ParcelaRecebimentoBoleto()
        {
        }
    }
}
