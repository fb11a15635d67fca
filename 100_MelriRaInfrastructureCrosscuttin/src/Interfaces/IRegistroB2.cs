/*
 * Contract for a pump nozzle replacement entry, extending IRegistroPafEcf so implementers also
 * provide ObterRegistroPafNfce. It records who made the replacement, when and why, the seals
 * removed and applied, and the meter readings before and after.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroB2 : IRegistroPafEcf
    {
        string CNPJ { get; set; }
        int NumeroDaBomba { get; set; }
        int NumeroDoBico { get; set; }
        DateTime DataHoraDaSubstituicao { get; set; }
        string MotivoDaSubstituicao { get; set; }
        string CNPJDaEmpresaQueEfetuouASubstituicao { get; set; }
        string CPFDoTecnicoQueEfetuouASubstituicao { get; set; }
        string NumeroDosLacresRemovidos { get; set; }
        string NumeroDosLacresAplicados { get; set; }
        decimal ValorEncerranteAntesSubstituicao { get; set; }
        decimal ValorEncerranteAposSubstituicao { get; set; }
    }
}
