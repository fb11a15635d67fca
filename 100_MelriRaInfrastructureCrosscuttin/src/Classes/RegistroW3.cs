/*
 * PAF-ECF identification record with code W3. The constructor fills the three identification
 * values and leaves formatting to RegistroIdentificacaoPafEcfBase.
 */
namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroW3 : RegistroIdentificacaoPafEcfBase
    {
        public RegistroW3(string laudoDoPafEcf, string nomeDoPafEcf, string versaoDoPafEcf)
        {
            LaudoDoPafEcf = laudoDoPafEcf;
            NomeDoPafEcf = nomeDoPafEcf;
            VersaoDoPafEcf = versaoDoPafEcf;
        }

        public override string REG => "W3";
    }
}
