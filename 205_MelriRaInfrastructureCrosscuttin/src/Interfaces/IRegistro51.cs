/*
 * Declares an IPI-side document entry that parallels type 50. It has no model or issuer field and
 * carries IPI amounts instead of ICMS ones, with Situacao again an enum.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro51 : IRegistro
    {
        string Cnpj { get; set; }
        string InscricaoEstadual { get; set; }
        DateTime DataDeEmissaoRecebimento { get; set; }
        string UnidadeDaFederacao { get; set; }
        string Serie { get; set; }
        long Numero { get; set; }
        int Cfop { get; set; }
        decimal ValorTotal { get; set; }
        decimal ValorDoIpi { get; set; }
        decimal IsentaOuNaoTributadaIpi { get; set; }
        decimal OutrasIpi { get; set; }
        SituacaoDaNotaFiscal Situacao { get; set; }
    }
}
