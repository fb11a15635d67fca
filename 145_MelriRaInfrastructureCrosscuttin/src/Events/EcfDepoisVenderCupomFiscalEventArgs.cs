using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Evento ocorrido depois de vender cupom fiscal
    /// </summary>
    public class EcfDepoisVenderCupomFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Data e hora do evento
        /// </summary>
        public DateTime DataHora { get; private set; }
        /// <summary>
        /// Número do item vendido
        /// </summary>
        public int NumeroItem { get; private set; }
        /// <summary>
        /// Valor líquido de venda
        /// </summary>
        public decimal ValorLiquido { get; private set; }
        /// <summary>
        /// Subtotal
        /// </summary>
        public decimal Subtotal { get; private set; }
        /// <summary>
        /// Código hash
        /// </summary>
        public int HashCode { get; set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public EcfDepoisVenderCupomFiscalEventArgs()
            : this(default(DateTime), default(int), default(decimal), default(decimal), default(int)) { }

        /// <summary>
        /// Construtor com parâmetros
        /// </summary>
        /// <param name="dataHora">Data e hora do evento</param>
        /// <param name="numeroItem">Número do item vendido</param>
        /// <param name="subtotal">Subtotal</param>
        /// <param name="valorLiquido">Valor líquido de venda</param>
        /// <param name="hashCode">Código hash</param>
        public EcfDepoisVenderCupomFiscalEventArgs(DateTime dataHora = default(DateTime), int numeroItem = 0, decimal subtotal = 0M, decimal valorLiquido = 0M, int hashCode = 0)
        {
            // The argument order is subtotal before valorLiquido, while the properties are
            // declared in the opposite order. Callers that pass positional arguments must follow
            // the parameter list, or the two values are swapped without any error. HashCode is the
            // only property here with a public setter, so handlers may overwrite it.
            DataHora = dataHora;
            NumeroItem = numeroItem;
            Subtotal = subtotal;
            ValorLiquido = valorLiquido;
            HashCode = hashCode;
        }
    }
}
