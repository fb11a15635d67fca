/*
 * Holds one normalized chart-of-accounts entry with its reference code, its parent code and an
 * account type.
 */
using TalriBex.ServiceRalnora.Types;

namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class PlanoConta
    {
        /// <summary>
        /// Increments the shared counter before storing it. Default accounts created by
        /// PlanoContaLista pass empty parent and original codes.
        /// </summary>
        public PlanoConta(ref int id, string codigoContaReferencia, string descricao, TipoPlanoConta tipoPlanoConta, string codigoMae, string codigoOriginal)
        {
            id++;
            Id = id;
            CodigoContaReferencia = codigoContaReferencia;
            Descricao = descricao;
            TipoPlanoConta = tipoPlanoConta;
            CodigoMae = codigoMae;
            CodigoOriginal = codigoOriginal;
        }

        public int Id { get; }
        public string CodigoContaReferencia { get; }
        public string Descricao { get; }
        public TipoPlanoConta TipoPlanoConta { get; }
        public string CodigoMae { get; }
        public string CodigoOriginal { get; }
    }
}
