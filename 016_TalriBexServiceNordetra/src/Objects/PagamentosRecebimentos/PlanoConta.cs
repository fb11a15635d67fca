/*
 * Immutable chart-of-accounts entry. It keeps its new sequential id, its dotted reference code,
 * its parent code, and IdOriginal, the source row id that receivable settlements are matched
 * against.
 */
using TalriBex.ServiceNordetra.Types;

namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class PlanoConta
    {
        public PlanoConta(ref int id, bool ativo, string codigoContaReferencia, string descricao, TipoPlanoConta tipoPlanoConta, string codigoMae, string codigoContabil, int idOriginal)
        {
            // Shares the caller's counter, so ids run 1, 2, 3… across every plan built in one
            // pass.
            id++;
            Id = id;
            Ativo = ativo;
            CodigoContaReferencia = codigoContaReferencia;
            Descricao = descricao;
            TipoPlanoConta = tipoPlanoConta;
            CodigoMae = codigoMae;
            CodigoContabil = codigoContabil;
            IdOriginal = idOriginal;
        }

        public int Id { get; }
        public bool Ativo { get; }
        public string CodigoContaReferencia { get; }
        public string Descricao { get; }
        public TipoPlanoConta TipoPlanoConta { get; }
        public string CodigoMae { get; }
        public string CodigoContabil { get; }
        public int IdOriginal { get; }
    }
}
