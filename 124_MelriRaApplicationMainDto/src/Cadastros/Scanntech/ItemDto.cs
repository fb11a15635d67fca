/*
 * Holds a quantity and its products, and builds a sentence about the condition whose noun agrees
 * with the quantity.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
    public class ItemDto
    {
        public decimal Quantidade { get; set; }
        public IEnumerable<ProdutoDto> Produtos { get; set; } = new List<ProdutoDto>();
        public string CondicaoToText
        {
            get
            {
                // Any quantity of 1 or less, including 0, takes the singular "unidade". A quantity
                // of 2.5 gives "unidades".
                if (Quantidade <= 1) return $"O cliente compra {Quantidade} unidade dos itens";
                else return $"O cliente compra {Quantidade} unidades dos itens";
            } 
        }
    }
}
