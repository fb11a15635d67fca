/*
 * Account record whose Bca_codigo is matched exactly against an installment's Bca_codigo to fill
 * PagarReceber.Conta.
 */
namespace TalriBex.ServicesSic.Objects.PagarReceber
{
    public class Conta
    {
        public int Id { get; set; }
        public string Bca_codigo { get; set; }
        public string Bca_descricao { get; set; }
        public decimal Bca_saldo { get; set; }
    }
}
