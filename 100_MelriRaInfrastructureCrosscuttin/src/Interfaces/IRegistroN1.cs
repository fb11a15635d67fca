/*
 * Read-write identification of a person or company: CNPJ, state and municipal registrations and
 * corporate name.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroN1 : IRegistro
    {
        string CNPJ { get; set; }
        string InscricaoEstadual { get; set; }
        string InscricaoMunicipal { get; set; }
        string RazaoSocial { get; set; }
    }
}
