/*
 * Pairs a CFOP, internal code and ICMS configuration, and checks another ICMS against the stored
 * one.
 */
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais
{
    public class Contribuinte
    {
        public Contribuinte(int cfop, Icms icms, string codigo)
        {
            Cfop = cfop;
            Icms = icms;
            CodigoInterno = codigo;
        }

        public bool PercentualExistente(Icms icms)
        {
            // A null argument yields false instead of reaching VerificarIcmsExistente, which reads
            // the argument's fields.
            return icms != null && Icms.VerificarIcmsExistente(icms);
        }

        public int Cfop { get; }
        public Icms Icms { get; }
        public string CodigoInterno { get; }
    }
}
