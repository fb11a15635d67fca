/*
 * Identical to RegistroW1 except for REG, so its Layout output begins with W2 instead of W1.
 */
namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroW2 : RegistroW1
    {
        public RegistroW2(string cnpj, string inscricaoEstadual, string inscricaoMunicipal, string razaoSocial)
            : base(cnpj, inscricaoEstadual, inscricaoMunicipal, razaoSocial)
        {
        }

        public override string REG => "W2";
    }
}
