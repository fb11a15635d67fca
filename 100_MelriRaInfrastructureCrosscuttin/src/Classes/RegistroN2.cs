/*
 * Only supplies the record code N2; every other member comes from RegistroIdentificacaoPafEcfBase,
 * which this class extends without additions.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroN2 : RegistroIdentificacaoPafEcfBase, IRegistroN2
    {
        public override string REG
        {
            get { return "N2"; }
        }
    }
}
