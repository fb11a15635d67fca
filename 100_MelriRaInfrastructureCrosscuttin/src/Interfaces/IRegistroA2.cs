/*
 * Contract for a dated payment entry with means of payment, document type, a settable Valor and a
 * separate ObterValor method returning decimal.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroA2
    {
        DateTime Data { get; set; }
        string MeioDePagamento { get; set; }
        TipoDeDocumento TipoDoDocumento { get; set; }
        decimal Valor { get; set; }

        decimal ObterValor();
    }
}
