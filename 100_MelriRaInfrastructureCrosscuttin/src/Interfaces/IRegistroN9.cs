/*
 * Declares the same members as IRegistroTotalizacaoBase, as a separate contract over IRegistro.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroN9 : IRegistro
    {
        string CNPJMF { get; set; }
        string InscricaoEstadual { get; set; }
        int TotalDeRegistro { get; set; }
    }
}
