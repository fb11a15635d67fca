/*
 * Mutable row tying a Cnpj to a sale through Vendas_Id.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class Nfe_AutXml
    {
        public int Id { get; set; }
        public int Vendas_Id { get; set; }
        public string Cnpj { get; set; }
    }
}
