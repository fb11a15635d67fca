/*
 * Base record for one history entry of an installment payment or receipt. The protected
 * constructor captures the amount, the payment kind, the account plan and cost center codes, the
 * account, the company and the user. It also stamps the current time and derives a cheque
 * reference from the payment kind. Subclasses supply the resulting Situacao and the history text.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public abstract class HistoricoPersistencia
    {
        #region Propriedades
        public virtual decimal Valor { get; protected set; }
        public virtual EspeciePagamento EspeciePagamento { get; protected set; }
        public virtual string PlanoContaCodigoUnico { get; protected set; }
        public virtual string CentroCustoCodigoUnico { get; protected set; }
        public virtual ObjectId ContaReferencia { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        public virtual DateTime Data { get; protected set; }
        public virtual ObjectId ChequeReferencia { get; protected set; }
        #endregion

        #region Construtores
        protected HistoricoPersistencia(decimal valor, EspeciePagamento especiePagamento, string planoContaCodigoUnico,
            string centroCustoCodigoUnico, ObjectId contaReferencia, string nomeUsuario, ObjectId empresaReferencia)
        {
            Valor = valor;
            EspeciePagamento = especiePagamento;
            PlanoContaCodigoUnico = planoContaCodigoUnico;
            CentroCustoCodigoUnico = centroCustoCodigoUnico;
            ContaReferencia = contaReferencia;
            NomeUsuario = nomeUsuario;
            EmpresaReferencia = empresaReferencia;
            // Uses local clock time, not UTC. SetarData can replace it afterwards.
            Data = DateTime.Now;
            // Holds the cheque's Id only when HelperObject.To yields an EspeciePagamentoCheque. A
            // null result falls back to ObjectId.Empty.
            ChequeReferencia = HelperObject.To<EspeciePagamentoCheque>(especiePagamento)?.Cheque.Id ?? ObjectId.Empty;
        }

        /// <summary>
        /// Leaves every property at its default value, such as a zero amount and the default
        /// ObjectId and DateTime.
        /// </summary>
        public HistoricoPersistencia()
        {
        }
        #endregion

        #region Metodos
        public virtual void SetarData(DateTime data)
        {
            Data = data;
        }

        public virtual void SetarValor(decimal valor)
        {
            Valor = valor;
        }

        /// <summary>
        /// Each concrete subclass must decide which Situacao the entry represents and how it
        /// renders as history text.
        /// </summary>
        public abstract Situacao Situacao { get; }
        public abstract string ToHistorico { get; }
        #endregion
    }
}
