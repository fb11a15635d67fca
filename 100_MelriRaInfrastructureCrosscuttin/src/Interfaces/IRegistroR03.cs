/*
 * Contract for a partial totalizer amount for one CRZ and movement date, with ECF identity.
 * TotalizadorParcialSintegra is get-only and sits beside the settable TotalizadorParcial.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroR03 : IRegistroPafEcf
    {
        string NumeroDoUsuario { get; set; }
        int CRZ { get; set; }
        string TotalizadorParcial { get; set; }
        decimal ValorAcumulado { get; set; }
        DateTime DataDoMovimento { get; set; }
        string MfAdicional { get; set; }
        string ModeloDoEcf { get; set; }
        string NumeroDeFabricacao { get; set; }
        string TotalizadorParcialSintegra { get; }
    }
}
