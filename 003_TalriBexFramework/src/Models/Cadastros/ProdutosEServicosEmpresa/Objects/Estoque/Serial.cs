/*
 * Serial stock: Normal quantities plus a set of ItemSerial entries, each holding one code, where a
 * null code becomes a string through ToStringEmpty. SerialNull and ItemSerialNull are the empty
 * null-object forms.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque
{
    public class ItemSerialNull : ItemSerial
    {
        public ItemSerialNull() : base(string.Empty)
        {
        }
    }

    public class ItemSerial
    {
        public ItemSerial(string codigo)
        {
            Codigo = codigo.ToStringEmpty();
        }

        public string Codigo { get; }
    }

    public class SerialNull : Serial
    {
        public SerialNull() : base(
            0m, 0m, 0m,
            Enumerable.Empty<ItemSerialNull>())
        {
        }
    }

    public class Serial : Normal
    {
        public Serial(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, IEnumerable<ItemSerial> itens, string id = "")
            : base(quantidade, quantidadeMaxima, quantidadeMinima, id)
        {
            Itens = itens;
        }

        /// <summary>
        /// Unlike Itens on Grade and Lote, this property has a public setter, so the item set can
        /// be replaced after construction.
        /// </summary>
        public IEnumerable<ItemSerial> Itens { get; set; }
    }
}
