/*
 * Models a credit amount held against a numbered table or account of one company. It records when
 * the credit was made, by which user and with what receipt kind, plus optional payment-transaction
 * details from a POS terminal, a card or two digital-wallet sources. An instance comes either from
 * the full constructor, or from Criar followed by chained Com methods that change and return the
 * same object. After that, only the used flag and the table number change.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Exception;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes {
    [CollectionName("CreditoMesaConta")]
    public class CreditoMesaConta : EntityBase, IEntityEmpresa {
        #region Propriedades

        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        public virtual long NumeroMesaConta { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual EspecieRecebimento EspecieRecebimento { get; protected set; }
        /// <summary>
        /// Neither constructor sets this, so it starts false; only SetarCreditoUtilizado and
        /// SetarCreditoNaoUtilizado change it.
        /// </summary>
        public virtual bool CreditoUtilizado { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        /// <summary>
        /// Unlike the properties above, these four are public fields, so code outside the class can
        /// reassign them without going through the Com methods.
        /// </summary>
        public PagamentoTransacaoDto PagamentoTransacaoTerminalPos;
        public RedePosDto PagamentoTransacaoCartaoPos;
        public InformacaoTransacaoCarteiraDigitalDto PagamentoTransacaoCarteiraDigital;
        public InformacaoTransacaoCarteiraDigitalDto PagamentoTransacaoCarteiraDigitalShipay;
        #endregion

        #region Contrutores

        /// <summary>
        /// Reached only through Criar; sets Id to ObjectId.Empty and leaves every other member at
        /// its default until the Com methods fill it.
        /// </summary>
        CreditoMesaConta() {
            Id = ObjectId.Empty;
        }

        /// <summary>
        /// Copies each argument straight into the entity with no validation; when id is omitted it
        /// takes the optional default new ObjectId().
        /// </summary>
        public CreditoMesaConta(ObjectId empresaReferencia, DateTime dataHora, long numeroMesaConta, decimal valor,
            EspecieRecebimento especieRecebimento, string nomeUsuario,
            PagamentoTransacaoDto transacaoTerminalPos, RedePosDto transacaoCartaoPos,
            InformacaoTransacaoCarteiraDigitalDto transacaoCarteiraDigital,
            InformacaoTransacaoCarteiraDigitalDto transacaoCarteiraDigitalShipay,
            ObjectId id = new ObjectId()) {
            EmpresaReferencia = empresaReferencia;
            DataHora = dataHora;
            NumeroMesaConta = numeroMesaConta;
            Valor = valor;
            EspecieRecebimento = especieRecebimento;
            NomeUsuario = nomeUsuario;
            PagamentoTransacaoTerminalPos = transacaoTerminalPos;
            PagamentoTransacaoCartaoPos = transacaoCartaoPos;
            PagamentoTransacaoCarteiraDigital = transacaoCarteiraDigital;
            PagamentoTransacaoCarteiraDigitalShipay = transacaoCarteiraDigitalShipay;
            Id = id;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns a separate instance made by the full constructor from the current values, Id
        /// included; CreditoUtilizado is not passed, so the result has it false even when this
        /// instance has it true.
        /// </summary>
        public virtual CreditoMesaConta Build() {
            return new CreditoMesaConta(EmpresaReferencia, DataHora, NumeroMesaConta, Valor, EspecieRecebimento, NomeUsuario, PagamentoTransacaoTerminalPos,
                PagamentoTransacaoCartaoPos, PagamentoTransacaoCarteiraDigital, PagamentoTransacaoCarteiraDigitalShipay, Id);
        }

        /// <summary>
        /// Starts the fluent path, e.g. Criar().ComValor(10m).ComNumeroMesaConta(5) yields one
        /// object with Valor 10 and NumeroMesaConta 5.
        /// </summary>
        public static CreditoMesaConta Criar() {
            return new CreditoMesaConta();
        }

        /// <summary>
        /// Takes the company reference as text and converts it with TryParseReferencia; ComId uses
        /// the same conversion for Id.
        /// </summary>
        public virtual CreditoMesaConta ComEmpresaReferencia(string empresaReferencia) {
            EmpresaReferencia = empresaReferencia.TryParseReferencia();
            return this;
        }

        public virtual CreditoMesaConta ComDataHora(DateTime dataHora) {
            DataHora = dataHora;
            return this;
        }

        public virtual CreditoMesaConta ComNumeroMesaConta(long numeroMesaConta) {
            NumeroMesaConta = numeroMesaConta;
            return this;
        }

        public virtual CreditoMesaConta ComValor(decimal valor) {
            Valor = valor;
            return this;
        }

        public virtual CreditoMesaConta ComEspecieRecebimento(EspecieRecebimento especieRecebimento) {
            EspecieRecebimento = especieRecebimento;
            return this;
        }

        public virtual CreditoMesaConta ComId(string idReferencia) {
            Id = idReferencia.TryParseReferencia();
            return this;
        }

        public virtual CreditoMesaConta ComNomeUsuario(string nomeUsuario) {
            NomeUsuario = nomeUsuario;
            return this;
        }

        public virtual CreditoMesaConta ComTransacaoTerminalPos(PagamentoTransacaoDto transacaoTerminalPos) {
            PagamentoTransacaoTerminalPos = transacaoTerminalPos;
            return this;
        }

        public virtual CreditoMesaConta ComTransacaoCartaoPos(RedePosDto transacaoCartaoPos) {
            PagamentoTransacaoCartaoPos = transacaoCartaoPos;
            return this;
        }

        public virtual CreditoMesaConta ComTransacaoCarteiraDigital(InformacaoTransacaoCarteiraDigitalDto transacaoCarteiraDigital) {
            PagamentoTransacaoCarteiraDigital = transacaoCarteiraDigital;
            return this;
        }

        public virtual CreditoMesaConta ComTransacaoCarteiraDigitalShipay(InformacaoTransacaoCarteiraDigitalDto transacaoCarteiraDigitalShipay) {
            PagamentoTransacaoCarteiraDigitalShipay = transacaoCarteiraDigitalShipay;
            return this;
        }

        /// <summary>
        /// Marks the credit as spent; SetarCreditoNaoUtilizado reverts it.
        /// </summary>
        public virtual void SetarCreditoUtilizado() {
            CreditoUtilizado = true;
        }

        public virtual void SetarCreditoNaoUtilizado() {
            CreditoUtilizado = false;
        }

        /// <summary>
        /// Moves the credit to another table or account by replacing only its number; amount,
        /// receipt kind, flag and transaction details stay as they were.
        /// </summary>
        public virtual void Transferir(long numeroMesaContaDestino) {
            NumeroMesaConta = numeroMesaContaDestino;
        }

        #endregion
    }
}
