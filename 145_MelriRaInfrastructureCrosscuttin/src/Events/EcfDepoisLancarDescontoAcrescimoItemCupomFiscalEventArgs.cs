using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Evento ocorrido depois de lançar desconto/acréscimo em item do cupom fiscal
    /// </summary>
    public class EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Data e hora do evento
        /// </summary>
        public DateTime DataHora { get; private set; }
        /// <summary>
        /// Número do item a ser lançado o desconto/acréscimo
        /// </summary>
        public int NumeroItem { get; private set; }
        /// <summary>
        /// Subtotal do item
        /// </summary>
        public decimal Subtotal { get; private set; }
        /// <summary>
        /// Tipo do desconto/acréscimo
        /// </summary>
        public EcfTipo.DescontoAcrescimo Tipo { get; private set; }
        /// <summary>
        /// Valor do desconto/acréscimo a ser lançado
        /// </summary>
        public decimal ValorDescontoAcrescimo { get; private set; }
        /// <summary>
        /// Valor líquido resultante
        /// </summary>
        public decimal ValorLiquido { get; private set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs()
            : this(default(DateTime), default(int), default(decimal), default(EcfTipo.DescontoAcrescimo), default(decimal), default(decimal)) { }

        /// <summary>
        /// Construtor com parâmetros
        /// </summary>
        /// <param name="dataHora">Data e hora do evento</param>
        /// <param name="numeroItem">Número do item a ser lançado o desconto/acréscimo</param>
        /// <param name="subtotal">Subtotal do item</param>
        /// <param name="tipo">Tipo do desconto/acréscimo</param>
        /// <param name="valorDescontoAcrescimo">Valor do desconto/acréscimo a ser lançado</param>
        /// <param name="valorLiquido">Valor líquido resultante</param>
        public EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs(DateTime dataHora = default(DateTime), int numeroItem = 0, decimal subtotal = 0M, EcfTipo.DescontoAcrescimo tipo = EcfTipo.DescontoAcrescimo.DescontoPercentual, decimal valorDescontoAcrescimo = 0M, decimal valorLiquido = 0M)
        {
            // The parameterless constructor passes default(EcfTipo.DescontoAcrescimo), which is
            // the enum's zero value, while an omitted tipo argument here becomes
            // DescontoPercentual; the two paths agree only if DescontoPercentual is zero. All
            // values are stored as given, with no check that ValorLiquido equals Subtotal adjusted
            // by ValorDescontoAcrescimo.
            DataHora = dataHora;
            NumeroItem = numeroItem;
            Subtotal = subtotal;
            Tipo = tipo;
            ValorDescontoAcrescimo = valorDescontoAcrescimo;
            ValorLiquido = valorLiquido;
        }
    }
}
