/*
 * Data record with an integer Id and string Rede and CodigoAutorizacao.
 */
namespace TalriBex.ServiceG5.Objects.Cartoes
{
    public class Cartao
    {
        public int Id { get; set; }
        public string Rede { get; set; }
        public string CodigoAutorizacao { get; set; }

    }
}
