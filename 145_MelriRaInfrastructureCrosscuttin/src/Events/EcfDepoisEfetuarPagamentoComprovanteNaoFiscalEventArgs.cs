using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Classe de evento do evento EcfDepoisEfetuarPagamentoComprovanteNaoFiscal
    /// </summary>
    public class EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        public EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs()
            : this(default(int), default(string), default(int), default(decimal), default(int), default(int))
        {
        }

        /// <summary>
        /// The parameterless constructor passes a null description, while omitting only this
        /// argument here gives an empty string, so handlers must expect either. Coo, Descricao, Gnf
        /// and Valor have public setters and can be changed by a handler.
        /// </summary>
        public EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs(int coo = default(int), string descricao = "", int gnf = default(int), decimal valor = default(decimal), int hashCode = default(int), int idConsumidor = default(int))
            : base()
        {
            Coo = coo;
            Descricao = descricao;
            Gnf = gnf;
            Valor = valor;
            HashCode = hashCode;
            IdConsumidor = idConsumidor;
        }

        /// <summary>
        /// Coo do comprovante não fiscal
        /// </summary>
        public int Coo { get; set; }

        /// <summary>
        /// Descrição do documento não fiscal
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Gnf do comprovante não fiscal
        /// </summary>
        public int Gnf { get; set; }

        /// <summary>
        /// Valor do documento não fiscal
        /// </summary>
        public decimal Valor { get; set; }

        /// <summary>
        /// Resumo criptográfico do ECF após o pagamento
        /// </summary>
        public int HashCode { get; private set; }

        /// <summary>
        /// Left at zero when no consumer is given. Like HashCode, it cannot be changed after
        /// construction.
        /// </summary>
        public int IdConsumidor { get; private set; }
    }
}
