/*
 * Manages the products listed on a promotion form and filters them for display. Pesquisar fills
 * the search list from the items. AdicionarItens merges new items by product id and then refreshes
 * that list to show every item.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class ListaItemPromocaoViewModel : ListaItensNaFichaBase<ItemPromocaoViewModel, ItemPromocaoDto>
    {
        public ListaItemPromocaoViewModel(IEnumerable<ItemPromocaoDto> itens) : base(itens)
        {
        }

        protected override ItemPromocaoViewModel CriarItem(ItemPromocaoDto item)
        {
            return new ItemPromocaoViewModel(item, RemoverItemListaPesquisa);
        }

        public override void Pesquisar(string informacao)
        {
            // Empty input shows every item.
            if (string.IsNullOrEmpty(informacao))
            {
                AdicionarListaPesquisa(Itens.Select(CriarItem));
                return;
            }
                
            // Matching is tiered and ignores case and accents: an exact CodigoInterno match wins,
            // then an exact CodigoBarras match, then a Descricao prefix match. For input "abc", an
            // item whose CodigoInterno is "ABC" is shown alone, even if other descriptions start
            // with "abc".
            var itensPorDescricao = Itens.Where(i => HelperString.RemoveDiacritics(i.CodigoInterno).ToLower().Equals(HelperString.RemoveDiacritics(informacao).ToLower())).Select(CriarItem);
            if (itensPorDescricao.Any())
            {
                AdicionarListaPesquisa(itensPorDescricao);
                return;
            }

            var itensPorCodigoBarras = Itens.Where(i => HelperString.RemoveDiacritics(i.CodigoBarras).ToLower() == HelperString.RemoveDiacritics(informacao).ToLower()).Select(CriarItem);
            if (itensPorCodigoBarras.Any())
            {
                AdicionarListaPesquisa(itensPorCodigoBarras);
                return;
            }

            AdicionarListaPesquisa(Itens.Where(i => HelperString.RemoveDiacritics(i.Descricao).ToLower().StartsWith(HelperString.RemoveDiacritics(informacao).ToLower())).Select(CriarItem));
        }

        public void AdicionarItens(IEnumerable<ItemPromocaoDto> itens)
        {
            // As each incoming item is enumerated, any existing item with the same
            // IdProdutoServico is removed, so the new DTO replaces it instead of creating a
            // duplicate.
            var itensA = itens.Select(item =>
            {
                var itemJaAdicionado = Itens.FirstOrDefault(i => i.IdProdutoServico == item.IdProdutoServico);
                if(!HelperObject.IsNull(itemJaAdicionado)) Remover(itemJaAdicionado);
                return item;
            });
            Adicionar(itensA);
            // The search list is cleared and rebuilt with no filter, so all the merged items
            // appear.
            ListaPesquisa.Limpar();
            Pesquisar(string.Empty);
        }
    }
}
