/*
 * Brand whose Descricao is matched case-insensitively to give a product's IdMarca.
 */
using TalriBex.Framework.Attributes;

namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class Marca
    {
        [Ignore]
        public int Id { get; set; }
        public string Descricao { get; set; }
    }
}
