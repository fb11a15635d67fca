/*
 * A serializable row for a product in a relation: internal code and name, plus quantity, cost
 * price, sale price and a grade flag.
 */
using TalriBex.Framework.Attributes;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa
{
    [System.Serializable]
    public class RelacaoProdutoServicoConversao
    {
        [Length(100)]
        public string CodigoInterno { get; set; }

        [Length(315)]
        public string NomeProduto { get; set; }

        /// <summary>
        /// Only this and the following three properties carry Editable; CodigoInterno and
        /// NomeProduto don't.
        /// </summary>
        [Length(80)]
        [Editable]
        public decimal Quantidade { get; set; }

        [Length(80)]
        [Editable]
        public decimal PrecoCusto { get; set; }

        [Length(80)]
        [Editable]
        public decimal PrecoVenda { get; set; }

        [Length(50)]
        [Editable]
        public bool Grade { get; set; }
    }
}
