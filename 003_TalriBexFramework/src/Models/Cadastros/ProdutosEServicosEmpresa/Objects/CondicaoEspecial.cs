/*
 * Stores a quantity and a price, both fixed at construction. The Null variant uses zero for each,
 * so readers get numbers rather than a null object.
 */
namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class CondicaoEspecialNull : CondicaoEspecial 
    {
        public CondicaoEspecialNull() : base(0, decimal.Zero) { }
    }
    public class CondicaoEspecial
    {
        public CondicaoEspecial(int quantidade, decimal preco)
        {
            Quantidade = quantidade;
            Preco = preco;
        }

        public int Quantidade { get; private set; }
        public decimal Preco { get; private set; }
    }
}
