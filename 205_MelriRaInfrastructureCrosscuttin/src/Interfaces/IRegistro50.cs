/*
 * Declares one fiscal document entry: the other party's identification, the date, the model, the
 * series and number, the CFOP, and decimal amounts for total, ICMS base, ICMS, exempt, other and
 * rate. Emitente and Situacao are enums.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro50 : IRegistro
    {
        string Cnpj { get; set; }
        string InscricaoEstadual { get; set; }
        DateTime DataDeEmissaoOuRecebimento { get; set; }
        string UnidadeDaFederacao { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        /// <summary>
        /// Numero is a long, wider than the int used for Numero in types 56, 57, 70 and others.
        /// </summary>
        long Numero { get; set; }
        int Cfop { get; set; }
        EmitenteDoDocumentoFiscal Emitente { get; set; }
        decimal ValorTotal { get; set; }
        decimal BaseDeCalculoDoIcms { get; set; }
        decimal ValorDoIcms { get; set; }
        decimal IsentaOuNaoTributada { get; set; }
        decimal Outras { get; set; }
        decimal Aliquota { get; set; }
        SituacaoDaNotaFiscal Situacao { get; set; }
    }
}
