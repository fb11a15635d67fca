/*
 * Holds approximate tax figures for an item as federal, state and municipal rate and value pairs
 * plus an overall Aliquota and Valor; nothing checks the parts against the totals.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemAproximado
    {
        public int Id { get; set; }
        public string FonteChaveNcm { get; set; }
        public decimal AliquotaFederal { get; set; }
        public decimal ValorFederal { get; set; }
        public decimal AliquotaEstadual { get; set; }
        public decimal ValorEstadual { get; set; }
        public decimal AliquotaMunicipal { get; set; }
        public decimal ValorMunicipal { get; set; }
        public decimal Aliquota { get; set; }
        public decimal Valor { get; set; }
    }
}
