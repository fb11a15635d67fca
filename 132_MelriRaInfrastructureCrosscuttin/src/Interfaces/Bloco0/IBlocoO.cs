/*
 * Block 0 exposes a header record 0000 and a closing record 0990. Each has a Criar method meant to
 * fill the matching property, as Bloco0Versao011 does for the header. The factory variant takes a
 * VersaoSpedFiscal value when creating the header.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IBloco0 : IBloco
    {
        IRegistro0000 Registro0000 { get; set; }

        void CriarRegistro0000();

        IRegistro0990 Registro0990 { get; set; }

        void CriarRegistro0990();
    }



    public interface IBloco0Factory
    {
        IRegistro0000 Registro0000 { get; set; }

        void CriarRegistro0000(Enum.VersaoSpedFiscal versaoSpedFiscal);
    }
}
