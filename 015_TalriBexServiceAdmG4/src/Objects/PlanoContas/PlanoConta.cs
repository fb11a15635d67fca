/*
 * Immutable chart-of-accounts entry built by PlanoContaLista: an integer code, its dotted
 * reference, a description, its TipoPlanoConta and the parent's dotted reference, which is empty
 * for one-segment references.
 */
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.PlanoContas
{
    public class PlanoConta
    {
        public PlanoConta(int codigo, string codigoContaReferencia, string descricao, TipoPlanoConta tipoPlanoConta, string codigoMae)
        {
            Codigo = codigo;
            CodigoContaReferencia = codigoContaReferencia;
            Descricao = descricao;
            TipoPlanoConta = tipoPlanoConta;
            CodigoMae = codigoMae;
        }

        public int Codigo { get; }

        public string CodigoContaReferencia { get; }

        public string Descricao { get; }

        public TipoPlanoConta TipoPlanoConta { get; }

        public string CodigoMae { get; }

    }
}
