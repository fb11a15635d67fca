using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Classe de evento do evento EcfDepoisEfetuarPagamentoCupomFiscal
    /// </summary>
    public class EcfDepoisEfetuarPagamentoCupomFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        public EcfDepoisEfetuarPagamentoCupomFiscalEventArgs()
            : this(default(int), default(int), default(DateTime), default(string), default(decimal), default(decimal), default(decimal), default(int))
        {
        }

        /// <summary>
        /// The parameterless constructor gives a null Descricao, while omitting only this argument
        /// gives an empty string. All values are fixed once built.
        /// </summary>
        public EcfDepoisEfetuarPagamentoCupomFiscalEventArgs(int ccf = default(int), int coo = default(int), DateTime dataHora = default(DateTime), string descricao = "", decimal saldo = default(decimal), decimal troco = default(decimal), decimal valor = default(decimal), int hashCode = default(int))
            : base()
        {
            Ccf = ccf;
            Coo = coo;
            // Defaults to DateTime.MinValue when not supplied, so handlers should not take it as a
            // real payment time.
            DataHora = dataHora;
            Descricao = descricao;
            // Balance and change are both zero when not supplied, so zero may also mean "not
            // reported".
            Saldo = saldo;
            Troco = troco;
            Valor = valor;
            HashCode = hashCode;
        }

        /// <summary>
        /// Ccf do comprovante fiscal
        /// </summary>
        public int Ccf { get; private set; }

        /// <summary>
        /// Coo do cupom fiscal
        /// </summary>
        public int Coo { get; private set; }

        /// <summary>
        /// Data e hora do pagamento do cupom fiscal
        /// </summary>
        public DateTime DataHora { get; private set; }

        /// <summary>
        /// Descrição do meio de pagamento utilizado
        /// </summary>
        public string Descricao { get; private set; }

        /// <summary>
        /// Saldo se houver
        /// </summary>
        public decimal Saldo { get; private set; }

        /// <summary>
        /// Troco se houver
        /// </summary>
        public decimal Troco { get; private set; }

        /// <summary>
        /// Valor pago do cupom fiscal
        /// </summary>
        public decimal Valor { get; private set; }

        /// <summary>
        /// Resumo criptográfico do ECF após o pagamento
        /// </summary>
        public int HashCode { get; private set; }
    }
}
