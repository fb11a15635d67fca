/*
 * Declares a substitution-tax document entry shaped like type 50. Its amounts are the ICMS-ST
 * base, retained ICMS and accessory expenses, and it adds an enum CodigoDaAntecipacao beside the
 * Situacao enum.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro53 : IRegistro
    {
        string Cnpj { get; set; }
        string InscricaoEstadual { get; set; }
        DateTime DataDeEmissaoRecebimento { get; set; }
        string UnidadeDaFederacao { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        long Numero { get; set; }
        int Cfop { get; set; }
        EmitenteDoDocumentoFiscal Emitente { get; set; }
        decimal BaseCalculoIcmsSt { get; set; }
        decimal IcmsRetido { get; set; }
        decimal DespesasAcessorias { get; set; }
        SituacaoDaNotaFiscal Situacao { get; set; }
        CodigoDaAntecipacao CodigoDaAntecipacao { get; set; }
    }
}
