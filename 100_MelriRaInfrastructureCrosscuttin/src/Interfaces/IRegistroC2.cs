/*
 * Contract for a fuel dispensing entry, extending IRegistroPafEcf. It covers tank, pump and
 * nozzle, fuel, meter readings and status, plus the ECF and fiscal document tied to the entry and
 * the volume sold.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroC2 : IRegistroPafEcf
    {
        string CNPJ { get; set; }
        string IdDoAbastecimento { get; set; }
        string NumeroDoTanque { get; set; }
        string NumeroDaBomba { get; set; }
        int NumeroDoBico { get; set; }
        string Combustivel { get; set; }
        DateTime DataDoAbastecimento { get; set; }
        DateTime HorarioDoAbastecimento { get; set; }
        decimal EncerranteInicial { get; set; }
        decimal EncerranteFinal { get; set; }
        StatusDoAbastecimento StatusDoAbastecimento { get; set; }
        string NumeroDeFabricacaoDoEcf { get; set; }
        /// <summary>
        /// Here, as with DataDoAbastecimento and HorarioDoAbastecimento, date and time each live in
        /// a separate DateTime.
        /// </summary>
        DateTime Data { get; set; }
        DateTime Hora { get; set; }
        int COO { get; set; }
        long NumeroDaNotaFiscal { get; set; }
        decimal VolumeComercializado { get; set; }
    }
}
