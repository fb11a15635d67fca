/*
 * Declares a link from a transport document, identified through the tomador's CNPJ, registration
 * and state, to the invoice it carries. The invoice is recorded by state, CNPJ, registration,
 * date, model, series, int number and decimal total.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro71 : IRegistro
    {
        string CnpjDoTomador { get; set; }
        string InscricaoEstadualDoTomador { get; set; }
        DateTime DataDeEmissao { get; set; }
        string UnidadeDaFederacaoDoTomador { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        string Subserie { get; set; }
        int Numero { get; set; }
        string UnidadeDaFederacaoDoRemetenteDestinatarioDaNotaFiscal { get; set; }
        string CnpjDoRemetenteDestinatarioDaNotaFiscal { get; set; }
        string InscricaoEstadualDoRemetenteDestinatarioDaNotaFiscal { get; set; }
        DateTime DataDeEmissaoDaNotaFiscal { get; set; }
        string ModeloDaNotaFiscal { get; set; }
        string SerieDaNotaFiscal { get; set; }
        int NumeroDaNotaFiscal { get; set; }
        decimal ValorTotalDaNotaFiscal { get; set; }
    }
}
