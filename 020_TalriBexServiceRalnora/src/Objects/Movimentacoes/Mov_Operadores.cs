/*
 * Mutable row linking a payment Especie and Valor to a sale through Id_Venda.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class Mov_Operadores
    {
        public string Especie { get; set; }
        public double Valor { get; set; }
        public int Id_Venda { get; set; }
    }
}
