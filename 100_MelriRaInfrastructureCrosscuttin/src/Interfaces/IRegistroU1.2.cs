/*
 * Declares the CNPJ, state registration, municipal registration and RazaoSocial properties of the
 * partial U1 record interface, which extends IRegistro.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public partial interface IRegistroU1 : IRegistro
    {
        string CNPJ { get; set; }
        string InscricaoEstadual { get; set; }
        string InscricaoMunicipal { get; set; }
        string RazaoSocial { get; set; }
    }
}
