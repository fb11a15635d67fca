/*
 * Holds block 1's opening Registro1001 and closing Registro1990. The virtual creation methods let
 * versioned subclasses choose which 1001 type is built.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using static MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1.IRegistro1001;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Bloco1Default : IBloco1
    {
        public virtual IRegistro1001 Registro1001 { get; set; }
        public virtual void CriarRegistro1001()
        {
            Registro1001 = new Registro1001Default();
        }

        public virtual IRegistro1990 Registro1990 { get; set; }
        public virtual void CriarRegistro1990()
        {
            // Registro1001.Contador is read once, here. CriarRegistro1001 and every child addition
            // must come first, or QTD_LIN_1 will not include later additions.
            Registro1990 = new Registro1990Default() { QTD_LIN_1 = Registro1001.Contador };
        }
    }
}
