/*
 * Person-identification record that differs from its base only by the code U1.
 */
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroU1 : RegistroIdentificacaoPessoaBase, IRegistroU1
    {
        public override string REG => "U1";
    }
}
