/*
 * Contract behind RegistroTotalizacaoBase: CNPJMF, state registration and record count, all
 * read-write.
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
