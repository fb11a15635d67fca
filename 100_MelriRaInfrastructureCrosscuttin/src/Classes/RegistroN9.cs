/*
 * Only supplies the record code N9; the totalization fields and any layout logic come from
 * RegistroTotalizacaoBase, and this type adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroN9 : RegistroTotalizacaoBase, IRegistroN9
    {
        public override string REG
        {
            get { return "N9"; }
        }
    }
}
