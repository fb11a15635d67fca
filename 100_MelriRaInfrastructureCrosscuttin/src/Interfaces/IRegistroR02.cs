/*
 * Per-movement-day ECF contract. It holds the CRZ, COO and CRO counters, the movement date and
 * issue date-time, gross daily sales, the ISSQN discount parameter, the sequence number, the final
 * GT, the first and last COO, and the ECF identity.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroR02 : IRegistroPafEcf
    {
        string NumeroDoUsuario { get; set; }
        int CRZ { get; set; }
        int COO { get; set; }
        int CRO { get; set; }
        DateTime DataDoMovimento { get; set; }
        DateTime DataHoraDeEmissao { get; set; }
        decimal VendaBrutaDiaria { get; set; }
        ParametroDoEcfParaIncidenciaDeDescontoDoISSQN ParametroDoEcfParaIncidenciaDeDescontoDoIssqn { get; set; }
        int NumeroDeOrdemSequencialDeEquipamento { get; set; }
        decimal GtFinal { get; set; }
        int NumeroCooInicial { get; set; }
        int NumeroCooFinal { get; set; }
        string MfAdicional { get; set; }
        string ModeloDoEcf { get; set; }
        string NumeroDeFabricacao { get; set; }
    }
}
