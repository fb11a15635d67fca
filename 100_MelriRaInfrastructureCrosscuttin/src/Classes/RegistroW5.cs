/*
 * W5 totalization record. The constructor sets CNPJMF and InscricaoEstadual only, so
 * TotalDeRegistro stays 0 until a caller assigns it before Layout.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroW5 : RegistroTotalizacaoBase
    {
        public RegistroW5(string cnpjmf, string inscricaoEstadual)
        {
            CNPJMF = cnpjmf;
            InscricaoEstadual = inscricaoEstadual;
        }

        public override string REG => "W5";
    }
}
