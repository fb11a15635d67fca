/*
 * Declares a base record that extends IRegistro with a CNPJMF, an InscricaoEstadual and a
 * TotalDeRegistro count.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroTotalizacaoBase : IRegistro
    {
        string CNPJMF { get; set; }
        string InscricaoEstadual { get; set; }
        int TotalDeRegistro { get; set; }
    }
}
