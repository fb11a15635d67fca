/*
 * Holds one payment-return record, saved in the DePagarRetornos collection, with its raw payload
 * and the state of its processing. The setters are protected, so after construction only
 * MarcarProcessado and RegistrarFalha change that state. Both write UltimoErro and
 * DataProcessamento. Only MarcarProcessado sets Processado to true, and only RegistrarFalha counts
 * attempts.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar
{
    /// <summary>
    /// Registros recebidos no momento em que acontece a baixa do boleto.
    /// Esses registros ficam aguardando processamento.
    /// </summary>
    [CollectionName("DePagarRetornos")]
    public class DePagarRetorno : Entity
    {
        /// <summary>
        /// Copies every argument as given, with no checks or parsing, and passes ativo, versao and
        /// id to the base Entity.
        /// </summary>
        public DePagarRetorno(
            ObjectId empresaReferencia,
            string idDePagar,
            string status,
            string valor,
            string valorPago,
            DateTime dataPagamento,
            string nossoNumero,
            string nossoNumeroFormatado,
            string seuNumero,
            string erro,
            string payload,
            DateTime dataRecebimento,
            bool processado,
            int tentativas,
            string ultimoErro,
            DateTime dataProcessamento,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            this.EmpresaReferencia = empresaReferencia;
            this.IdDePagar = idDePagar;
            this.Status = status;
            this.Valor = valor;
            this.ValorPago = valorPago;
            this.DataPagamento = dataPagamento;
            this.NossoNumero = nossoNumero;
            this.NossoNumeroFormatado = nossoNumeroFormatado;
            this.SeuNumero = seuNumero;
            this.Erro = erro;
            this.Payload = payload;
            this.DataRecebimento = dataRecebimento;
            this.Processado = processado;
            this.Tentativas = tentativas;
            this.UltimoErro = ultimoErro;
            this.DataProcessamento = dataProcessamento;
        }

        /// <summary>
        /// Leaves every property at its default: Processado false, Tentativas 0, dates at
        /// DateTime.MinValue and strings null.
        /// </summary>
        public DePagarRetorno()
        {
        }

        /// <summary>
        /// EmpresaReferencia, IdDePagar and Processado are the only properties here that carry an
        /// Index attribute.
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        [Index("IdDePagar")]
        public virtual string IdDePagar { get; protected set; }
        public virtual string Status { get; protected set; }
        public virtual string Valor { get; protected set; }
        public virtual string ValorPago { get; protected set; }
        public virtual DateTime DataPagamento { get; protected set; }
        public virtual string NossoNumero { get; protected set; }
        public virtual string NossoNumeroFormatado { get; protected set; }
        public virtual string SeuNumero { get; protected set; }
        public virtual string Erro { get; protected set; }
        public virtual string Payload { get; protected set; }
        public virtual DateTime DataRecebimento { get; protected set; }
        [Index("Processado")]
        public virtual bool Processado { get; protected set; }
        public virtual int Tentativas { get; protected set; }
        public virtual string UltimoErro { get; protected set; }
        public virtual DateTime DataProcessamento { get; protected set; }

        /// <summary>
        /// DateTime.MinValue is default(DateTime), so a record built without a payment date, such
        /// as one from a factory whose SetarDataPagamento was never called, reads false.
        /// </summary>
        public virtual bool PossuiDataPagamento => 
            this.DataPagamento != DateTime.MinValue;

        #region [ Methods ]

        /// <summary>
        /// Marca este registro como processado.
        /// </summary>
        /// <param name="observacao">Observação da ação</param>
        public virtual void MarcarProcessado(string observacao)
        {
            if (!this.Processado)
            {
                this.Processado = true;
            }

            // The observation overwrites any earlier failure message, so after success UltimoErro
            // holds that observation and not an error.
            this.UltimoErro = observacao;
            // Uses local time, not UTC.
            this.DataProcessamento = DateTime.Now;
        }

        /// <summary>
        /// Registra uma falha neste Registro.
        /// </summary>
        /// <param name="erro">Mensagem de erro</param>
        public virtual void RegistrarFalha(string erro)
        {
            // Clears Processado even on a record that was already marked processed, so it goes
            // back to pending.
            this.Processado = false;
            int tentativas = this.Tentativas;

            // Tentativas 2 becomes 3; MarcarProcessado never resets the count, so it keeps every
            // failure recorded.
            this.Tentativas = tentativas + 1;
            this.UltimoErro = erro;
            this.DataProcessamento = DateTime.Now;
        }

        #endregion
    }
}
