/*
 * Holds one payment entry of a Vendas_Nfce: its Sequencia, Tipo, Descricao, Valor and Bandeira.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class VendasNfce_FormasPag
    {
        public int Sequencia { get; set; }

        public string Tipo { get; set; }

        public string Descricao { get; set; }

        public double Valor { get; set; }

        public string Bandeira { get; set; }
    }
}
