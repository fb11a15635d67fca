/*
 * Pairs a CFOP, an Icms and an internal code. PercentualExistente returns false for a null Icms
 * and otherwise defers the comparison to Icms.VerificarIcmsExistente.
 */
namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais
{
    public class NaoContribuinte
    {
        public NaoContribuinte(int cfop, Icms icms, string codigo)
        {
            Cfop = cfop;
            Icms = icms;
            CodigoInterno = codigo;
        }

        public bool PercentualExistente(Icms icms)
            => icms != null && Icms.VerificarIcmsExistente(icms);

        public int Cfop { get; }
        public Icms Icms { get; }
        public string CodigoInterno { get; }
    }
}
