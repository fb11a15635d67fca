/*
 * Builds SQL for the highest nota in vendas for a modelo, doubling its single quotes, so a'b
 * becomes 'a''b'.
 */
namespace TalriBex.ServiceRalnora.Queries
{
    public class SequenciaMovimentacaoQuery
    {
        public string SqlQuery(string modelo)
        {
            string modeloSeguro = modelo?.Replace("'", "''");
            return $"select max(nota) from vendas where modelo = '{modeloSeguro}'";
        }
    }
}
