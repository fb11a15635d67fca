/*
 * Declares the property contract for an R04 record, combining the IRegistroPafEcf and IRegistro
 * contracts with document-level fields: identifiers, an issue start date, subtotal discount and
 * surcharge amounts with their type indicators, a net total, cancellation data, buyer data and ECF
 * identification.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroR04 : IRegistroPafEcf, IRegistro
    {
        int NumeroDoUsuario { get; set; }
        long CCFOuCVCOuCBP { get; set; }
        int COO { get; set; }
        DateTime DataDeInicioDaEmissao { get; set; }
        decimal SubTotalDoDocumento { get; set; }
        decimal DescontoSobreSubTotal { get; set; }
        /// <summary>
        /// The same enum type is used for this discount indicator and for the surcharge indicator
        /// below, so each amount carries its own V or P flag.
        /// </summary>
        IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorDoTipoDeDescontoSobreSubtotal { get; set; }
        decimal AcrescimoSobreSubTotal { get; set; }
        IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal IndicadorDoTipoDeAcrescimoSobreSubtotal { get; set; }
        decimal ValorTotalLiquido { get; set; }
        IndicadorDeCancelamento IndicadorDeCancelamento { get; set; }
        decimal CancelamentoDeAcrescimoNoSubTotal { get; set; }
        IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal { get; set; }
        string NomeDoAdquirente { get; set; }
        string CPFCNPJDoAdquirente { get; set; }
        string MfAdicional { get; set; }
        string ModeloDoEcf { get; set; }
        string NumeroDeFabricacao { get; set; }
    }
}
