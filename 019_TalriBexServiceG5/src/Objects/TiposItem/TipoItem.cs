/*
 * Full item type with a code, description, inclusion date and active flag; ProdutoEServico refers
 * instead to the same-named class in ProdutosEServicos.
 */
using TalriBex.ServiceG5.Objects.TiposItem;
using System;

namespace TalriBex.ServiceG5.Objects.TiposItem
{
    public class TipoItem
    {
        public int Id { get; set; }

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public DateTime DataInclusao { get; set; }

        public bool Ativo { get; set; }
    }
}
