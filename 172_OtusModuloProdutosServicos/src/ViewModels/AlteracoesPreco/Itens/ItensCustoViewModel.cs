/*
 * Cost-price list: CriarItem wraps each DTO in a cost row, so edits land in the cost price, and
 * each row removes itself through RemoverItemListaPesquisa.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens
{
    public class ItensCustoViewModel : ItensViewModel
    {
        public ItensCustoViewModel(IEnumerable<AlteracaoPrecoItemDto> lista) : base(lista)
        {

        }

        protected override ItemAlteracaoPrecoViewModel CriarItem(AlteracaoPrecoItemDto item)
        {
            // The base Pesquisar calls this for every DTO it shows.
            return new ItemAlteracaoPrecoCustoViewModel(item, RemoverItemListaPesquisa);
        }
    }
}
