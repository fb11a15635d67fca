/*
 * Immutable cost centre record: every property is get-only, so the constructor is the only place
 * its integer code, reference account code, description and parent code are set. CodigoMae is a
 * string while Codigo is an int, so a parent code is kept exactly as passed.
 */
namespace TalriBex.ServiceAdmG4.Objects.CentroCustos
{
    public class CentroCusto
    {
        public CentroCusto(int codigo, string codigoContaReferencia, string descricao, string codigoMae)
        {
            Codigo = codigo;
            CodigoContaReferencia = codigoContaReferencia;
            Descricao = descricao;
            CodigoMae = codigoMae;
        }

        public int Codigo { get; }

        public string CodigoContaReferencia { get; }

        public string Descricao { get; }

        public string CodigoMae { get; }
    }
}
