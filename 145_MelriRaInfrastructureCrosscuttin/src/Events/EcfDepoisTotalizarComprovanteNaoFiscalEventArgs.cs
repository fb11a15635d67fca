using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Evento ocorrido depois de totalizar o comprovante não fiscal
    /// </summary>
    public class EcfDepoisTotalizarComprovanteNaoFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Tipo do desconto/acréscimo
        /// </summary>
        public EcfTipo.DescontoAcrescimo Tipo { get; set; }
        /// <summary>
        /// Valor do desconto/acréscimo
        /// </summary>
        public decimal ValorDescontoAcrescimo { get; set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public EcfDepoisTotalizarComprovanteNaoFiscalEventArgs()
            : this(default(EcfTipo.DescontoAcrescimo), default(decimal)) { }

        /// <summary>
        /// Construtor com parâmetros
        /// </summary>
        /// <param name="tipo">Tipo do desconto/acréscimo</param>
        /// <param name="valorDescontoAcrescimo">Valor do desconto/acréscimo</param>
        public EcfDepoisTotalizarComprovanteNaoFiscalEventArgs(EcfTipo.DescontoAcrescimo tipo = EcfTipo.DescontoAcrescimo.DescontoPercentual, decimal valorDescontoAcrescimo = 0M)
        {
            // Both properties have public setters, so any handler can rewrite them. With no
            // arguments, Tipo is default(EcfTipo.DescontoAcrescimo) from the parameterless
            // constructor, yet DescontoPercentual when called through this constructor's defaults.
            // Those two match only if DescontoPercentual is the enum's zero value.
            Tipo = tipo;
            ValorDescontoAcrescimo = valorDescontoAcrescimo;
        }
    }
}
