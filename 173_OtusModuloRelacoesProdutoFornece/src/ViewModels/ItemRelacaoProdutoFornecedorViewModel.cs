/*
 * Wraps one supplier-product relation item for a searchable list, passing the item and its remove
 * callback unchanged to the base class.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;
using System;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class ItemRelacaoProdutoFornecedorViewModel : ItemPesquisaComRemover<ItemRelacaoProdutoFornecedorDto>
    {
        public ItemRelacaoProdutoFornecedorViewModel(ItemRelacaoProdutoFornecedorDto item, Action<object> removerCommand)
            : base(item, removerCommand)
        {
        }
    }
}
