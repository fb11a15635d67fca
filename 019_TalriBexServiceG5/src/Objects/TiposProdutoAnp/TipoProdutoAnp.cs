/*
 * Product type with a string Codigo, which keeps any leading zeros, and a description.
 */
using TalriBex.ServiceG5.Objects.TiposProdutoAnp;

namespace TalriBex.ServiceG5.Objects.TiposProdutoAnp
{
    public class TipoProdutoAnp
    {
        public int Id { get; set; }

        public string Codigo { get; set; }

        public string Descricao { get; set; }
    }
}
