/*
 * PAF-ECF identification record with code Z3. The constructor fills the three identification
 * values and leaves formatting to RegistroIdentificacaoPafEcfBase.
 */
namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroZ3 : RegistroIdentificacaoPafEcfBase
    {
        public RegistroZ3(string laudoDoPafEcf, string nomeDoPafEcf, string versaoDoPafEcf)
        {
            LaudoDoPafEcf = laudoDoPafEcf;
            NomeDoPafEcf = nomeDoPafEcf;
            VersaoDoPafEcf = versaoDoPafEcf;
        }

        public override string REG => "Z3";
    }
}
