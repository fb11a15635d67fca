/*
 * Identical to RegistroZ1 except for REG, so its Layout output begins with Z2 instead of Z1.
 */
namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroZ2 : RegistroZ1
    {
        public RegistroZ2(string cnpj, string inscricaoEstadual, string inscricaoMunicipal, string razaoSocial)
            : base(cnpj, inscricaoEstadual, inscricaoMunicipal, razaoSocial)
        {
        }

        public override string REG => "Z2";
    }
}
