/*
 * Holds one cost center after its dotted code has been normalized, with a unique sequential id
 * drawn from a counter the caller owns.
 */
namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class CentroCusto
    {
        /// <summary>
        /// The shared counter is incremented before it is stored, so a loop that starts it at 0
        /// numbers its entries 1, 2, 3 and so on.
        /// </summary>
        public CentroCusto(ref int id, string codigoContaReferencia, string descricao, string codigoMae, string codigoOriginal)
        {
            id++;
            Id = id;
            CodigoContaReferencia = codigoContaReferencia;
            Descricao = descricao;
            CodigoMae = codigoMae;
            CodigoOriginal = codigoOriginal;
        }

        public int Id { get; }
        public string CodigoContaReferencia { get; }
        public string Descricao { get; }
        public string CodigoMae { get; }
        public string CodigoOriginal { get; set; }
    }
}
