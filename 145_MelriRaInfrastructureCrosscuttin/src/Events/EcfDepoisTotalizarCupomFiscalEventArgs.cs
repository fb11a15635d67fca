using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Evento ocorrido depois de totalizar o cupom fiscal
    /// </summary>
    public class EcfDepoisTotalizarCupomFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Data e hora do evento
        /// </summary>
        public DateTime DataHora { get; private set; }
        /// <summary>
        /// Subtotal
        /// </summary>
        public decimal Subtotal { get; private set; }
        /// <summary>
        /// Tipo do desconto/acréscimo
        /// </summary>
        public EcfTipo.DescontoAcrescimo Tipo { get; private set; }
        /// <summary>
        /// Valor do desconto/acréscimo
        /// </summary>
        public decimal ValorDescontoAcrescimo { get; private set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public EcfDepoisTotalizarCupomFiscalEventArgs()
            : this(default(DateTime), default(decimal), default(EcfTipo.DescontoAcrescimo), default(decimal)) { }

        /// <summary>
        /// Construtor com parâmetros
        /// </summary>
        /// <param name="dataHora">Data e hora do evento</param>
        /// <param name="subtotal">Subtotal</param>
        /// <param name="tipo">Tipo do desconto/acréscimo</param>
        /// <param name="valorDescontoAcrescimo">Valor do desconto/acréscimo</param>
        public EcfDepoisTotalizarCupomFiscalEventArgs(DateTime dataHora = default(DateTime), decimal subtotal = 0M, EcfTipo.DescontoAcrescimo tipo = EcfTipo.DescontoAcrescimo.DescontoPercentual, decimal valorDescontoAcrescimo = 0M)
        {
            // Properties are set once here and are read-only to handlers. DataHora defaults to
            // DateTime.MinValue when the caller omits it, so a consumer cannot tell an unset time
            // from a real one. The parameterless constructor passes the enum's zero value for Tipo
            // rather than DescontoPercentual.
            DataHora = dataHora;
            Subtotal = subtotal;
            Tipo = tipo;
            ValorDescontoAcrescimo = valorDescontoAcrescimo;
        }
    }
}
